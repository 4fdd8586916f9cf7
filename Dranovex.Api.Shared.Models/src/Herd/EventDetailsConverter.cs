namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;
    using Humanizer;
    using Dranovex.Api.Shared.Models.Herd;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Picks the concrete event-details type by probing which camel-cased property names are
    /// present in the JSON object, since the payload carries no type marker.
    /// </summary>
    public class EventDetailsConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // The check runs from the requested type toward the base, so it matches
            // BaseEventDetailsDto itself and its base types, not the derived details types;
            // reading a concrete subtype directly never comes back through this converter.
            return objectType.IsAssignableFrom(typeof(BaseEventDetailsDto));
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
            // A JSON null is returned as null without loading, because JObject.Load would throw on
            // a null token.
            if (reader.TokenType == JsonToken.Null) return null;
            var jObject = JObject.Load(reader);
            if (null == jObject) return null;

            // Order matters: bred details also carry an interval, so breedingCode is tested inside
            // the interval branch before falling back to plain interval details.
            if (null != jObject.SelectToken("interval".Camelize()))
            {
                if (null != jObject.SelectToken("breedingCode".Camelize())) return jObject.ToObject<BredEventDetailsDto>();
                return jObject.ToObject<IntervalEventDetailsDto>();
            }

            // The first property that matches wins, so a payload carrying several of these names
            // is read as the earliest type in this sequence.
            if (null != jObject.SelectToken("calvesAdded".Camelize())) return jObject.ToObject<FreshEventDetailsDto>();

            if (null != jObject.SelectToken("fromPenNumber".Camelize())) return jObject.ToObject<MoveEventDetailsDto>();

            if (null != jObject.SelectToken("protocolNumber".Camelize())) return jObject.ToObject<ProtocolEventDetailsDto>();

            if (null != jObject.SelectToken("disposalCode".Camelize())) return jObject.ToObject<SoldDiedEventDetailsDto>();

            if (null != jObject.SelectToken("comments".Camelize())) return jObject.ToObject<TaskEventDetailsDto>();

            if (null != jObject.SelectToken("embryo".Camelize())) return jObject.ToObject<TransferEventDetailsDto>();

            // Either height or weight alone is enough to treat the object as a measurement.
            if ((null != jObject.SelectToken("height".Camelize())) || (null != jObject.SelectToken("weight".Camelize()))) return jObject.ToObject<MeasureEventDetailsDto>();

            // some events have no extra details
            return null;
        }

        /// <summary>
        /// Given a data item of provided type, serialise using standard CamelCaseSerialisation
        /// </summary>
        /// <param name="writer">JsonWriter for given target type</param>
        /// <param name="value">Data source to serialise</param>
        /// <param name="serializer">The calling serializer</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // A fresh serializer is used here instead of the calling one, so its settings and
            // converters are not applied and the names are always camel-cased.
            var contractResolver = new CamelCasePropertyNamesContractResolver();
            string jObjectRep = JsonConvert.SerializeObject(value, new JsonSerializerSettings { ContractResolver = contractResolver });
            // The text is written raw, so it must be complete, valid JSON for the value.
            writer.WriteRawValue(jObjectRep);
        }
    }
}
