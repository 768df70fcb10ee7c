/*
 * Newtonsoft.Json converters that let a property take either a JSON array or a lone value and read
 * both into a list. SingleOrArrayConverter<T> only reads. It loads the token, turns an array into
 * List<T> or wraps any other value in a one-element list, and returns an empty list if conversion
 * throws. SingleOrArrayCollectionConverter<T> reads the same way into SingleOrArrayCollection<T>,
 * but it also records whether the input was a lone value. WriteJson uses that flag to write a bare
 * value back out instead of an array.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MemViewer
{
    public class SingleOrArrayConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // The type check is exact, so derived list types such as SingleOrArrayCollection<T> do
            // not match here.
            return (objectType == typeof(List<T>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                // Loading the whole token consumes the value from the reader, whichever shape it
                // has, so the reader continues after it.
                var token = JToken.Load(reader);
                if (token.Type == JTokenType.Array)
                {
                    return token.ToObject<List<T>>(serializer);
                }
                // Any non-array token becomes a one-element list. For example, a single JSON
                // object yields a list with Count 1.
                return new List<T> { token.ToObject<T>(serializer) };
            }
            catch (Exception)
            {

            }
            // Conversion errors are swallowed and give an empty list rather than null. Callers
            // cannot tell a malformed value from an empty array.
            return new List<T>();
        }

        /// <summary>
        /// Because CanWrite is false, the serializer writes the List&lt;T&gt; itself, so output is
        /// always an array even when the input was a lone value.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }

    public class SingleOrArrayCollection<T> : List<T>
    {
        /// <summary>
        /// Set to true when the source token was not an array. WriteJson reads it to choose the
        /// output shape.
        /// </summary>
        public bool WasSingleItem { get; set; }
    }

    public class SingleOrArrayCollectionConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(SingleOrArrayCollection<T>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                var token = JToken.Load(reader);
                var retval = new SingleOrArrayCollection<T>();
                retval.WasSingleItem = (token.Type != JTokenType.Array);
                if (retval.WasSingleItem)
                {
                    // Unlike SingleOrArrayConverter, elements are converted without passing the
                    // serializer, so its settings and converters do not apply to the items.
                    retval.Add(token.ToObject<T>());
                }
                else
                {
                    foreach (JToken child in token.Children())
                    {
                        retval.Add(child.ToObject<T>());
                    }
                }

                return retval;
            }
            catch (Exception)
            {
                // On failure the collection is empty and WasSingleItem is false, so writing it
                // back produces an empty array.
                return new SingleOrArrayCollection<T> { };
            }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Use the WasSingleItem property to determine for serialisation purposes whether this collection was originally a single item when deserialized
            SingleOrArrayCollection<T> enumerable = (SingleOrArrayCollection<T>)value;
            // Both conditions must hold. A value read as a lone item and then given a second item
            // has Count 2 and is written as an array.
            if (enumerable.WasSingleItem && enumerable.Count == 1)
            {
                // serialize as a single item
                serializer.Serialize(writer, enumerable[0]);
            }
            else
            {
                // serialize as an array
                writer.WriteStartArray();
                foreach (T item in enumerable)
                {
                    serializer.Serialize(writer, item);
                }
                writer.WriteEndArray();
            }
        }
    }
}
