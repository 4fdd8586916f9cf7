/*
 * Reads task action JSON by checking which properties are present and choosing a concrete type. A
 * JSON null, or a token that loads as null, gives null. A token with any drug id or drug name
 * property, in camelCase or PascalCase, becomes a TreatmentActionDataDto, and any other token also
 * gives null. Writing hands the value unchanged to the serializer.
 */
using System;
using Humanizer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using Newtonsoft.Json.Serialization;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class TaskActionDataDtoConverter : JsonConverter
    {
        /// <summary>
        /// Matches TaskActionDataDto and any type it is assignable to, but not
        /// TreatmentActionDataDto itself.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType.IsAssignableFrom(typeof(TaskActionDataDto));
        public override bool CanRead => true;
        public override bool CanWrite => true;

        public override object ReadJson(JsonReader reader, Type objectType,
            object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var actionData = JToken.Load(reader);
            if (actionData == null)
            {
                return null;
            }

            // Humanizer turns "DrugName" into "drugName" and keeps "DrugName", so {"drugName":"X"}
            // and {"DrugName":"X"} both match.
            var treatmentActionDataTokens = new[]
            {
                "RegisteredDrugId".Camelize(), "AnimalytixDrugId".Camelize(), "DrugName".Camelize(), 
                "RegisteredDrugId".Pascalize(),"AnimalytixDrugId".Pascalize(), "DrugName".Pascalize()
            };
            if (treatmentActionDataTokens.Any(t => actionData.SelectToken(t) != null))
            {
                return actionData.ToObject<TreatmentActionDataDto>();
            }

            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
