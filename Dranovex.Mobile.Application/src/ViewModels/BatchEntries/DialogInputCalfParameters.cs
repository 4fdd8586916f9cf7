/*
 * Extends the dialog input parameters with the calf row being edited.
 */
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class DialogInputCalfParameters : DialogInputParameters
    {
        public CalfItemViewModel CalfItem { get; set; }
    }
}
