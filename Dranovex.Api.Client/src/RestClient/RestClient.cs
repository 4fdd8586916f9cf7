/*
 * Wraps an HttpClient to send requests relative to a base address, adding the stored headers to
 * each one and turning each response into a RestResult. Every public verb method goes through
 * ExecuteRequest, which builds the message in PrepareRequest, sends it, raises RequestPerformed
 * and then hands the response to ParseResponse. Bodies are sent as JSON unless they are already
 * HttpContent, and file uploads are sent as multipart form data. A base address must be set,
 * through the two-argument constructor or SetBaseUri, before any request, and the header
 * dictionary is shared by every later request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Api.Shared.Models;

namespace Dranovex.Api.Client.RestClient
{
    public class RestClient : IRestClient
    {
        /// <summary>
        /// Added to every request in PrepareRequest; setting a key twice keeps only the last value.
        /// </summary>
        private readonly IDictionary<string, string> _headers = new Dictionary<string, string>();
        /// <summary>
        /// Successful responses with these media types are returned as raw strings instead of being
        /// parsed as JSON; TResource must then be string, or the result is null.
        /// </summary>
        private readonly string[] _rawResponseContentTypes = { "text/html", "text/markdown" };
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Null until SetBaseUri succeeds; ExecuteRequest throws while it is null.
        /// </summary>
        private Uri _baseUri;
        /// <summary>
        /// Raised after each response arrives and before its body is parsed.
        /// </summary>
        public event EventHandler<RequestInfo> RequestPerformed;

        /// <summary>
        /// Leaves the base address unset, so SetBaseUri must be called before any request.
        /// </summary>
        public RestClient(HttpClient httpClient)
        {
            _httpClient = httpClient;

        }

        public RestClient(string baseUrl, HttpClient httpClient) : this(httpClient)
        {
            SetBaseUri(baseUrl);
        }

        public void SetBaseUri(string baseUri)
        {
            // Only absolute URIs are accepted; a failed call also clears any base set earlier,
            // because TryCreate writes null to the field before the exception is thrown.
            if (!Uri.TryCreate(baseUri, UriKind.Absolute, out _baseUri)) { throw new ArgumentException("Invalid base URL for RestClient", "baseUri"); }
        }

        public async Task<RestResult<TResource>> PostAsync<TResource>(string relativeUrl, object body = null)
        {
            // A null body sends no content; any other object goes through EncodeBody.
            var requestBody = body == null ? null : EncodeBody(body);
            return await ExecuteRequest<TResource>(HttpMethod.Post, relativeUrl, requestBody);
        }

        public async Task<RestResult<TResource>> PostFileAsync<TResource>(string relativeUrl, UploadFile file, string fieldName = "file", params KeyValuePair<string, string>[] formData)
        {
            // With no file, the POST is sent with no content at all and formData is ignored.
            if (file == null)
            {
                return await ExecuteRequest<TResource>(HttpMethod.Post, relativeUrl, null);
            }

            // The using declaration disposes the multipart content and its parts when the method
            // returns, which is after the response has been read.
            using var httpContent = new MultipartFormDataContent();
            httpContent.Add((HttpContent)GetBytes(file), fieldName, file.FileName);

            foreach (var item in formData)
            {
                // Pairs with a null value are skipped; the same key may appear more than once.
                if (item.Value != null)
                {
                    httpContent.Add(new StringContent(item.Value), item.Key);
                }
            }
            return await ExecuteRequest<TResource>(HttpMethod.Post, relativeUrl, httpContent);
        }

        public async Task<RestResult<TResource>> PostFilesAsync<TResource>(string relativeUrl, List<UploadFile> files, string fieldName, params KeyValuePair<string, string>[] formData)
        {
            if (files == null)
            {
                return await ExecuteRequest<TResource>(HttpMethod.Post, relativeUrl, null);
            }

            using var httpContent = new MultipartFormDataContent();

            // Every file goes under the same fieldName, giving several parts with one name; an
            // empty list sends only the form fields.
            foreach (var file in files)
            {
                httpContent.Add((HttpContent)GetBytes(file), fieldName, file.FileName);
            }

            foreach (var item in formData)
            {
                if (item.Value != null)
                {
                    httpContent.Add(new StringContent(item.Value), item.Key);
                }
            }
            return await ExecuteRequest<TResource>(HttpMethod.Post, relativeUrl, httpContent);
        }

        /// <summary>
        /// This is the only verb that passes a progress reporter, and the reporter is used only
        /// when TResource is Stream.
        /// </summary>
        public async Task<RestResult<TResource>> GetAsync<TResource>(string relativeUrl, IProgress<long> progressInBytes = null)
        {
            return await ExecuteRequest<TResource>(HttpMethod.Get, relativeUrl, null, progressInBytes);
        }

        public async Task<RestResult<TResource>> HeadAsync<TResource>(string relativeUrl)
        {
            return await ExecuteRequest<TResource>(HttpMethod.Head, relativeUrl, null);
        }

        public async Task<RestResult<TResource>> PutAsync<TResource>(string relativeUrl, object body = null)
        {
            var requestBody = body == null ? null : EncodeBody(body);
            return await ExecuteRequest<TResource>(HttpMethod.Put, relativeUrl, requestBody);
        }

        public async Task<RestResult<TResource>> PatchAsync<TResource>(string relativeUrl, object body)
        {
            var requestBody = body == null ? null : EncodeBody(body);
            return await ExecuteRequest<TResource>(new HttpMethod("PATCH"), relativeUrl, requestBody);
        }

        public async Task<RestResult<TResource>> DeleteAsync<TResource>(string relativeUrl)
        {
            return await ExecuteRequest<TResource>(HttpMethod.Delete, relativeUrl, null);
        }

        public async Task<RestResult<TResource>> DeleteAsync<TResource>(string relativeUrl, object body)
        {
            var requestBody = body == null ? null : EncodeBody(body);
            return await ExecuteRequest<TResource>(HttpMethod.Delete, relativeUrl, requestBody);
        }

        public void AddOrUpdateHeader(string key, string value)
        {
            // The indexer adds a new key or replaces an existing value; the change applies from
            // the next request.
            _headers[key] = value;
        }

        public void RemoveHeader(string key)
        {
            // Removing a key that is not present does nothing.
            _headers.Remove(key);
        }

        #region private methods

        /// <summary>
        /// Builds a content part from the file stream and tags it with the file's content type; a
        /// null file or a null result from the conversion yields null.
        /// </summary>
        private static ByteArrayContent GetBytes(UploadFile file)
        {
            if (file == null)
            {
                return null;
            }
            var content = file.File.GetBytes();
            if (content == null)
            {
                return null;
            }
            // MediaTypeHeaderValue.Parse throws FormatException when ContentType is not a valid
            // media type.
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(file.ContentType);
            return content;
        }

        private async Task<RestResult<TResource>> ExecuteRequest<TResource>(HttpMethod method, string relativeUrl, HttpContent content, IProgress<long> progressInBytes = null)
        {
            if (_baseUri == null) throw new NullReferenceException("RestClient base URL _baseUri was not initialized.");

            var request = PrepareRequest(method, relativeUrl, content);

            // For Stream results only the headers are awaited, so the body can be read in chunks
            // with progress reports; otherwise the whole body is buffered before SendAsync
            // completes.
            var completionOption = typeof(TResource) == typeof(Stream) ? HttpCompletionOption.ResponseHeadersRead : HttpCompletionOption.ResponseContentRead;

            // Network failures surface as exceptions from SendAsync rather than as a RestResult.
            var response = await _httpClient.SendAsync(request, completionOption);

            // Handlers see the final absolute URL and the headers that were actually sent, read
            // from the response's request message.
            RequestPerformed?.Invoke(this, new RequestInfo { Method = method, Url = request.RequestUri.AbsoluteUri, HttpStatus = response.StatusCode, RequestHeaders = response.RequestMessage.Headers });
            return await ParseResponse<TResource>(response, progressInBytes);
        }

        private async Task<RestResult<TResource>> ParseResponse<TResource>(HttpResponseMessage response, IProgress<long> progressInBytes)
        {
            // Response headers and content headers are merged into one dictionary; ToDictionary
            // throws if a name appears in both collections.
            var headers = response.Headers.Concat(response.Content.Headers).ToDictionary(k => k.Key, l => l.Value);

            // Only successful Stream requests are copied into memory; a failed Stream request
            // falls through, and its body is parsed as an error.
            if (response.IsSuccessStatusCode && typeof(TResource) == typeof(Stream))
            {
                var result = await DownloadWithProgressAsync(response, progressInBytes);
                var restResultStream = new RestResult<Stream>(response.StatusCode, result, headers);

                // The as cast succeeds here because TResource was checked to be Stream.
                return restResultStream as RestResult<TResource>;
            }

            var rawContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                // The null-conditional chain turns a missing Content-Type into null, which is not
                // in the list, so that body goes to JSON parsing.
                if (_rawResponseContentTypes.Contains(response.Content?.Headers?.ContentType?.MediaType))
                {
                    var restResultString = new RestResult<string>(response.StatusCode, rawContent, headers);

                    return restResultString as RestResult<TResource>;
                }

                // ParseJson returns default for malformed JSON instead of throwing, so a success
                // result may carry a null or default value.
                var content = ParseJson<TResource>(rawContent);
                return new RestResult<TResource>(response.StatusCode, content, headers);
            }

            // Only a 400 response is tried as a map from field to messages; the same body is then
            // also tried as ErrorMessageDto, and either parse may yield null.
            Dictionary<string, IEnumerable<string>> errors = null;
            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                errors = ParseJson<Dictionary<string, IEnumerable<string>>>(rawContent);
            }

            var error = ParseJson<ErrorMessageDto>(rawContent);
            // This uses the error constructor, so IsSuccessResult is false and SuccessValue stays
            // default.
            return new RestResult<TResource>(response.StatusCode, error, headers, errors);
        }

        /// <summary>
        /// Copies the whole body into a MemoryStream and reports the running total after each read;
        /// reads of 4096, 4096 and 1808 bytes report 4096, 8192 and 10000.
        /// </summary>
        private async Task<Stream> DownloadWithProgressAsync(HttpResponseMessage response, IProgress<long> progress)
        {
            MemoryStream outputStream = new MemoryStream();
            int partialBytesDownloaded;
            long totalBytesDownloaded = 0;
            var stream = await response.Content.ReadAsStreamAsync();
            do
            {
                // A new buffer is allocated on each pass, and only the first
                // partialBytesDownloaded bytes of it are written.
                byte[] buffer = new byte[4096];
                partialBytesDownloaded = await stream.ReadAsync(buffer, 0, buffer.Length);
                if (partialBytesDownloaded == 0)
                {
                    // download complete
                    break;
                }
                else
                {
                    // ReadAsync returns a non-negative count, so the cast to uint leaves the value
                    // unchanged.
                    totalBytesDownloaded += (uint)partialBytesDownloaded;
                    if (progress != null) progress.Report(totalBytesDownloaded);

                    await outputStream.WriteAsync(buffer, 0, partialBytesDownloaded);
                }
            } while (partialBytesDownloaded > 0);

            // The stream is returned rewound to its start, ready to be read.
            outputStream.Position = 0;
            return outputStream;
        }

        private HttpRequestMessage PrepareRequest(HttpMethod method, string relativeUrl, HttpContent requestBody)
        {
            // Uri.TryCreate resolves the relative part against the base: a base ending in /api/
            // plus items gives /api/items, a base ending in /api gives /items, and an absolute
            // relativeUrl replaces the base entirely.
            if (string.IsNullOrEmpty(relativeUrl) || !Uri.TryCreate(_baseUri, relativeUrl, out var uri))
            {
                throw new ArgumentException("Invalid relative url: " + relativeUrl, "relativeUrl");
            }
            var request = new HttpRequestMessage
            {
                RequestUri = uri,
                Method = method,
                Content = requestBody
            };
            // Headers.Add throws for content headers such as Content-Type and for malformed
            // values, so those cannot be set through _headers.
            foreach (var header in _headers)
            {
                request.Headers.Add(header.Key, header.Value);
            }
            return request;
        }

        private HttpContent EncodeBody(object body)
        {
            // HttpContent passes through unchanged; any other object is serialized by
            // Newtonsoft.Json without indentation into a UTF-8 application/json string.
            return body as HttpContent ?? new StringContent(JsonConvert.SerializeObject(body, Formatting.None), Encoding.UTF8, "application/json");
        }
       
        /// <summary>
        /// Any deserialization exception yields default(T): null for reference types, and zero or
        /// false for value types.
        /// </summary>
        private T ParseJson<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
                return default;
            }
        }
        #endregion
    }
}
