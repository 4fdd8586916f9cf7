/*
 * Declares the contract for sending HTTP requests against a base address. Each verb method takes a
 * URL relative to that address and returns a RestResult typed by the caller's TResource. Headers
 * and the base address are set through separate methods rather than per call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;

namespace Dranovex.Api.Client.RestClient
{
    public interface IRestClient
    {
        event EventHandler<RequestInfo> RequestPerformed;
        Task<RestResult<TResource>> DeleteAsync<TResource>(string relativeUrl);
        Task<RestResult<TResource>> DeleteAsync<TResource>(string relativeUrl, object body);
        Task<RestResult<TResource>> GetAsync<TResource>(string relativeUrl, IProgress<long> progress = null);
        Task<RestResult<TResource>> HeadAsync<TResource>(string relativeUrl);
        Task<RestResult<TResource>> PostAsync<TResource>(string relativeUrl, object body = null);
        /// <summary>
        /// Unless a field name is given, the file goes under the form field named file, and each
        /// formData pair is sent as an extra form field.
        /// </summary>
        Task<RestResult<TResource>> PostFileAsync<TResource>(string relativeUrl, UploadFile file, string fieldName = "file", params KeyValuePair<string, string>[] formData);
        Task<RestResult<TResource>> PostFilesAsync<TResource>(string relativeUrl, List<UploadFile> file, string fieldName, params KeyValuePair<string, string>[] formData);
        Task<RestResult<TResource>> PutAsync<TResource>(string relativeUrl, object body = null);
        Task<RestResult<TResource>> PatchAsync<TResource>(string relativeUrl, object body);

        void AddOrUpdateHeader(string key, string value);
        void RemoveHeader(string key);
        void SetBaseUri(string baseUri);
    }
}
