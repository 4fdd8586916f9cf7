namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using Humanizer;
    using Dranovex.Api.Shared.Models.Herd;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Picks the concrete constraints type by probing for the camel-cased minimum property of each
    /// kind, since the JSON has no type marker.
    /// </summary>
    public class ItemConstraintsDtoConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // As with the event converter, this matches ItemConstraintsDto and its base types, not
            // the subclasses.
            return objectType.IsAssignableFrom(typeof(ItemConstraintsDto));
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }
        
        /// <summary>
        /// Given a type of object determine the json object and parse it.
        /// As this is a subset of JsonConverter written to provide a bridge between named/camelcase serialisation and pascalcase deserialisation
        /// the factory pattern of checking for existence of an attribute on the object to give the type is replaced by assuming any object of a specific type
        /// has a specific attribute. Attribute values at this point are set and validated and we can only go with our knowledge of the data at this point to determine
        /// which concrete sub-type to serialise to.
        /// </summary>
        /// <param name="reader">The specific section of the source data to read</param>
        /// <param name="objectType">Type under which to represent the converted source</param>
        /// <param name="existingValue">The existing value of the object being read</param>
        /// <param name="serializer">The calling serializer</param>
        /// <returns>The source data serialised into an item of type indicated by the existing attributes of the source</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var jObject = JObject.Load(reader);

            // Order decides ties: date is tested first, then integer, decimal and string, so a
            // payload holding several minimums becomes the first one found.
            if (null != jObject.SelectToken("minimumDateValue".Camelize())) { return jObject.ToObject<DateItemConstraintsDto>(); }
            if (null != jObject.SelectToken("minimumIntValue".Camelize())) { return jObject.ToObject<IntegerItemConstraintsDto>(); }
            if (null != jObject.SelectToken("minimumDecimalValue".Camelize())) { return jObject.ToObject<DecimalItemConstraintsDto>(); }
            if (null != jObject.SelectToken("minimumStringLength".Camelize())) { return jObject.ToObject<StringItemConstraintsDto>(); }

            // Constraints carrying only IsRequired or DefaultValue match no probe and are read as
            // the base type, which keeps those values.
            return jObject.ToObject<ItemConstraintsDto>();
        }

        /// <summary>
        /// Given a data item of provided type, serialise using standard CamelCaseSerialisation
        /// </summary>
        /// <param name="writer">JsonWriter for given target type</param>
        /// <param name="value">Data source to serialise</param>
        /// <param name="serializer">The calling serializer</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes through a separate camel-case serializer so the property names match what
            // ReadJson probes for.
            var contractResolver = new CamelCasePropertyNamesContractResolver();
            string jObjectRep = JsonConvert.SerializeObject(value, new JsonSerializerSettings { ContractResolver = contractResolver });
            writer.WriteRawValue(jObjectRep);
        }
    }
}
