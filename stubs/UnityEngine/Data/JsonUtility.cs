// Stand-in for UnityEngine.JsonUtility (Unity can't be had here): JSON text to and from the fields
// that Unity serializes (SerializedFields), with Unity's shapes: nested [Serializable] objects
// (never null: a missing one is written and read as a default instance), lists and arrays, enums
// as numbers, engine objects as {"instanceID":N} (or, in a data file that Resources loads,
// {"asset":"path"} with an optional "type"); on overwrite, keys missing from the text leave their
// fields as they are.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.Encodings.Web;
    using System.Text.Json;

    public static class JsonUtility
    {
        /// <summary>Nesting past this depth is cut off, as Unity's serializer does.</summary>
        private const int MaxDepth = 10;

        /// <summary>
        /// Set by Resources while it reads a data file: loads an {"asset":path,"type":name}
        /// reference as an object of the field's type.
        /// </summary>
        [ThreadStatic]
        internal static Func<string, string, Type, Object> AssetLoader;

        /// <summary>The object's serialized fields as JSON; pretty prints with 4-space indents.</summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return string.Empty;
            }

            JsonWriterOptions options = new JsonWriterOptions
            {
                Indented = prettyPrint,
                IndentSize = 4,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                {
                    WriteFields(writer, obj, 0);
                }

                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>Sets the object's serialized fields that the JSON names; the rest stay as they are.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException("objectToOverwrite");
            }

            if (string.IsNullOrWhiteSpace(json))
            {
                return;
            }

            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }

            using (document)
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON parse error: the root is not an object.");
                }

                ReadFields(document.RootElement, objectToOverwrite, 0);
            }
        }

        private static void WriteFields(Utf8JsonWriter writer, object obj, int depth)
        {
            writer.WriteStartObject();
            if (depth <= MaxDepth)
            {
                foreach (FieldInfo field in SerializedFields.Of(obj.GetType()))
                {
                    writer.WritePropertyName(field.Name);
                    WriteValue(writer, field.FieldType, field.GetValue(obj), depth);
                }
            }

            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, Type type, object value, int depth)
        {
            Type element = SerializedFields.ElementType(type);
            if (element != null)
            {
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(writer, element, item, depth + 1);
                    }
                }

                writer.WriteEndArray();
            }
            else if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? string.Empty);
            }
            else if (type == typeof(bool))
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                WriteFloat(writer, Convert.ToDouble(value, CultureInfo.InvariantCulture), type == typeof(float));
            }
            else if (type.IsEnum || type.IsPrimitive)
            {
                WriteInteger(writer, type.IsEnum ? Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture) : value);
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                Object reference = (Object)value;
                writer.WriteStartObject();
                writer.WriteNumber("instanceID", ReferenceEquals(reference, null) ? 0 : reference.GetInstanceID());
                writer.WriteEndObject();
            }
            else
            {
                WriteFields(writer, value ?? NewInstance(type), depth + 1);
            }
        }

        private static void WriteFloat(Utf8JsonWriter writer, double value, bool single)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                // JSON has no such numbers; they are written as their names and read back.
                writer.WriteStringValue(value.ToString(CultureInfo.InvariantCulture));
            }
            else if (single)
            {
                writer.WriteNumberValue((float)value);
            }
            else
            {
                writer.WriteNumberValue(value);
            }
        }

        private static void WriteInteger(Utf8JsonWriter writer, object value)
        {
            if (value is ulong)
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (value is char)
            {
                writer.WriteNumberValue((char)value);
            }
            else
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
        }

        private static void ReadFields(JsonElement json, object target, int depth)
        {
            if (depth > MaxDepth)
            {
                return;
            }

            foreach (FieldInfo field in SerializedFields.Of(target.GetType()))
            {
                JsonElement value;
                if (!json.TryGetProperty(field.Name, out value))
                {
                    continue;
                }

                object result;
                if (TryRead(value, field.FieldType, field.GetValue(target), depth, out result))
                {
                    field.SetValue(target, result);
                }
            }
        }

        /// <summary>
        /// Reads a JSON value as the type, starting from the current value for nested objects; a
        /// value of the wrong kind leaves the field as it is.
        /// </summary>
        private static bool TryRead(JsonElement json, Type type, object current, int depth, out object result)
        {
            result = null;
            Type element = SerializedFields.ElementType(type);
            if (element != null)
            {
                return TryReadList(json, type, element, depth, out result);
            }

            if (type == typeof(string))
            {
                switch (json.ValueKind)
                {
                    case JsonValueKind.String:
                        result = json.GetString();
                        return true;
                    case JsonValueKind.Null:
                        result = string.Empty;
                        return true;
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        result = json.GetRawText();
                        return true;
                    default:
                        return false;
                }
            }

            if (type == typeof(bool))
            {
                if (json.ValueKind == JsonValueKind.True || json.ValueKind == JsonValueKind.False)
                {
                    result = json.GetBoolean();
                    return true;
                }

                double number;
                if (TryReadNumber(json, out number))
                {
                    result = number != 0d;
                    return true;
                }

                return false;
            }

            if (type.IsEnum)
            {
                double number;
                if (TryReadNumber(json, out number))
                {
                    result = Enum.ToObject(type, (long)number);
                    return true;
                }

                return json.ValueKind == JsonValueKind.String && Enum.TryParse(type, json.GetString(), false, out result);
            }

            if (type.IsPrimitive)
            {
                return TryReadPrimitive(json, type, out result);
            }

            if (typeof(Object).IsAssignableFrom(type))
            {
                return TryReadReference(json, type, out result);
            }

            if (json.ValueKind == JsonValueKind.Null)
            {
                result = NewInstance(type);
                return true;
            }

            if (json.ValueKind != JsonValueKind.Object)
            {
                return false;
            }

            // A struct is boxed afresh here, so the field gets the changed copy back.
            result = current ?? NewInstance(type);
            ReadFields(json, result, depth + 1);
            return true;
        }

        private static bool TryReadList(JsonElement json, Type type, Type element, int depth, out object result)
        {
            result = null;
            if (json.ValueKind == JsonValueKind.Null)
            {
                result = type.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(type);
                return true;
            }

            if (json.ValueKind != JsonValueKind.Array)
            {
                return false;
            }

            IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            foreach (JsonElement item in json.EnumerateArray())
            {
                object value;
                items.Add(TryRead(item, element, null, depth + 1, out value) ? value : DefaultOf(element));
            }

            if (type.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                result = array;
            }
            else
            {
                result = items;
            }

            return true;
        }

        private static bool TryReadPrimitive(JsonElement json, Type type, out object result)
        {
            result = null;
            if (type == typeof(long) && json.ValueKind == JsonValueKind.Number && json.TryGetInt64(out long longValue))
            {
                result = longValue;
                return true;
            }

            if (type == typeof(ulong) && json.ValueKind == JsonValueKind.Number && json.TryGetUInt64(out ulong ulongValue))
            {
                result = ulongValue;
                return true;
            }

            double number;
            if (!TryReadNumber(json, out number))
            {
                return false;
            }

            if (type == typeof(float) || type == typeof(double))
            {
                result = Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                return true;
            }

            // Integers take the whole part of a fractional number, as a C cast would.
            double whole = Math.Truncate(number);
            if (whole < long.MinValue || whole >= 9.2233720368547758E+18)
            {
                return false;
            }

            try
            {
                result = Convert.ChangeType((long)whole, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        private static bool TryReadNumber(JsonElement json, out double number)
        {
            if (json.ValueKind == JsonValueKind.Number)
            {
                number = json.GetDouble();
                return true;
            }

            number = 0d;
            return json.ValueKind == JsonValueKind.String
                && double.TryParse(json.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        private static bool TryReadReference(JsonElement json, Type type, out object result)
        {
            result = null;
            if (json.ValueKind == JsonValueKind.Null)
            {
                return true;
            }

            JsonElement id;
            JsonElement asset;
            if (AssetLoader != null && json.ValueKind == JsonValueKind.Object && json.TryGetProperty("asset", out asset))
            {
                // Unity's own JsonUtility has no such "asset" form and reads object references
                // only as {"instanceID":N}, which this branch skips while Resources has set
                // AssetLoader.
                result = AssetLoader(asset.GetString(), json.TryGetProperty("type", out id) ? id.GetString() : null, type);
                return true;
            }

            if (json.ValueKind != JsonValueKind.Object || !json.TryGetProperty("instanceID", out id) || !id.TryGetInt32(out int instanceId))
            {
                return false;
            }

            Object found = instanceId == 0 ? null : Object.FindByInstanceID(instanceId);
            result = type.IsInstanceOfType(found) ? found : null;
            return true;
        }

        /// <summary>What an array element that can't be read becomes.</summary>
        private static object DefaultOf(Type type)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }

            return typeof(Object).IsAssignableFrom(type) ? null : NewInstance(type);
        }

        /// <summary>A default instance, through the parameterless constructor when there is one.</summary>
        private static object NewInstance(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }

            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return constructor != null ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
