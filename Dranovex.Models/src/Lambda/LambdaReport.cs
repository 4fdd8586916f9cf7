using System.Collections.Generic;
using Dranovex.Models.Reporting;

namespace Dranovex.Models.Lambda
{
    /// <summary>
    /// The LambdaReport class is a mechanism through which SSRS can send email notifications to Daily Farm customers. The 
    /// lambda function will create a PDF copy of an SSRS email and pass it to the appropriate customer.</summary>
    public class LambdaReport
    {
        /// <summary>
        /// This will contain information regarding the dairy the LambdaReport should be sent to.</summary>
        public List<ExternalDataSource> ExternalDataSources { get; set; }

        /// <summary>
        /// These are the tokens relevant to the particular report. They will populate the necessary SSRS fields during the 
        /// lambda function.</summary>
        public Dictionary<string, object> Tokens { get; set; }
    }
}
