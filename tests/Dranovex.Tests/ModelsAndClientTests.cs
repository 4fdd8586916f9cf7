/*
 * Checks how shared DTOs are read from JSON and how the REST client reports failed calls, without
 * any network. The first two tests deserialize small JSON fragments with Newtonsoft.Json and check
 * which concrete details or constraints type the converters pick. The third gives HttpClient a
 * stub message handler, so the RestClient reads canned status codes and bodies that the test sets
 * before each call. The assembly attribute turns off parallel runs for every test in this
 * assembly.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Herd;
using Newtonsoft.Json;
using Xunit;
using RestClientImpl = Dranovex.Api.Client.RestClient.RestClient;

// The app opens one LiteDB store at a time; LiteDB's global mapper is not built for parallel starts.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dranovex.Tests
{
    public class ModelsAndClientTests
    {
        [Fact]
        public void EventDetailsConverter_PicksTheDetailsTypeFromTheFieldsPresent()
        {
            // Wraps the fragment as the value of eventDetails; the doubled braces are literal
            // braces, so "{\"interval\":21}" becomes {"eventDetails":{"interval":21}}.
            HerdEventDto Read(string details) => JsonConvert.DeserializeObject<HerdEventDto>($"{{\"eventDetails\":{details}}}");

            // The fields present choose the type: interval together with breedingCode gives bred
            // details, while interval alone gives interval details.
            Assert.IsType<BredEventDetailsDto>(Read("{\"interval\":21,\"breedingCode\":\"A\"}").EventDetails);
            Assert.IsType<IntervalEventDetailsDto>(Read("{\"interval\":21}").EventDetails);
            Assert.IsType<MoveEventDetailsDto>(Read("{\"fromPenNumber\":3}").EventDetails);
            // A fragment with no recognised field gives a null details value rather than an
            // exception.
            Assert.Null(Read("{\"unknown\":1}").EventDetails);
        }

        [Fact]
        public void ItemConstraintsConverter_PicksTheTypeByItsMinimumAndKeepsRequiredAndDefaultWithoutOne()
        {
            ItemEntryDefinitionDto Read(string constraints) => JsonConvert.DeserializeObject<ItemEntryDefinitionDto>($"{{\"constraints\":{constraints}}}");

            // A minimumIntValue field selects the integer constraints type.
            Assert.IsType<IntegerItemConstraintsDto>(Read("{\"isRequired\":true,\"minimumIntValue\":1}").Constraints);
            // Without a minimum, isRequired and defaultValue are still read onto the constraints
            // object that is returned.
            var plain = Read("{\"isRequired\":true,\"defaultValue\":\"HO\"}").Constraints;
            Assert.True(plain.IsRequired);
            Assert.Equal("HO", plain.DefaultValue);
        }

        /// <summary>
        /// Answers every request with whatever Status and Body hold at that moment, so a test can
        /// change them between calls on the same client.
        /// </summary>
        private class Responder : HttpMessageHandler
        {
            public HttpStatusCode Status;
            public string Body;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
                => Task.FromResult(new HttpResponseMessage(Status) { Content = new StringContent(Body, Encoding.UTF8, "application/json"), RequestMessage = request });
        }

        [Fact]
        public async Task RestClient_TurnsAnErrorResponseIntoTheErrorOfItsResult()
        {
            var handler = new Responder { Status = HttpStatusCode.Unauthorized, Body = "{\"errorCode\":13,\"errorDescription\":\"bad\"}" };
            // The stub handler goes straight into HttpClient, so no request leaves the process.
            var client = new RestClientImpl("http://127.0.0.1/api/", new HttpClient(handler));

            // A 401 with an error body must give a failed result that keeps the status code and
            // parses the body into ErrorValue; the assertion expects the numeric errorCode to map
            // to InvalidUserOrPassword.
            var result = await client.PostAsync<LoginTokenDto>("auth/login", new { });
            Assert.False(result.IsSuccessResult);
            Assert.Equal(HttpStatusCode.Unauthorized, result.HttpStatusCode);
            Assert.Equal(ErrorMessageDto.ErrorCodes.InvalidUserOrPassword, result.ErrorValue.ErrorCode);

            // The same client is reused with the handler switched to 400 and a body that maps
            // field names to messages, which must come back as ValidationErrors keyed by "Email".
            handler.Status = HttpStatusCode.BadRequest;
            handler.Body = "{\"Email\":[\"required\"]}";
            result = await client.PostAsync<LoginTokenDto>("auth/login");
            Assert.Equal(new[] { "required" }, result.ValidationErrors["Email"]);
        }
    }
}
