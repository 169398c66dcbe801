/*
 * Converts DateTimeOffset values for Newtonsoft.Json. Writing emits a single string, while reading
 * expects a JSON object with DateTime and OffsetMinutes fields and rebuilds the offset from them.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuariTro.XPlatform
{
    /// <summary>
    /// Date converter tool
    /// </summary>
    public class DateTimeOffsetConverter : JsonConverter
    {
        /// <summary>
        /// Write Json
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            try
            {
                try
                {
                    DateTimeOffset dtValue = (DateTimeOffset)value;
                    // The K specifier appends the offset, for example +04:00, and FFFFFFF drops
                    // trailing zero fraction digits, so a value with whole seconds ends at the
                    // seconds.
                    writer.WriteValue(dtValue.ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK"));
                }
                catch
                {
                    writer.WriteValue("null");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Read Json
        /// </summary>
        /// <param name="existingValue"></param>
        /// <param name="objectType"></param>
        /// <param name="reader"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                JObject o = JObject.Load(reader);
                DateTime dt;
                double offset;
                // Both fields must parse or existingValue is kept; an OffsetMinutes of 240 yields
                // an offset of +04:00.
                if (DateTime.TryParse(o["DateTime"].ToString(), out dt) &&
                    double.TryParse(o["OffsetMinutes"].ToString(), out offset))
                {
                    existingValue = new DateTimeOffset(dt, TimeSpan.FromMinutes(offset));
                }
            }
            catch
            {
            }

            // Any failure is swallowed and existingValue comes back unchanged, for example a token
            // that is not an object, or a missing field whose null lookup throws.
            return existingValue;
        }

        /// <summary>
        /// is this a dateoffset?
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public override bool CanConvert(Type objectType)
        {
            // Matching is exact, so a nullable DateTimeOffset is not handled by this converter.
            return typeof(DateTimeOffset) == objectType;
        }
    }
}
