/*
 * Newtonsoft converter for Vector2 and Vector3 that writes only their components. Because CanRead
 * is false, the serializer handles reading itself and does not call ReadJson.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 存档里的向量只写 x、y（、z）：Newtonsoft 自己会去读 normalized 等属性，normalized 又是向量，会报自引用循环
/// </summary>
public class VectorConverter : JsonConverter
{
    public override bool CanRead => false;

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(Vector2) || objectType == typeof(Vector3);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // A Vector2 is widened to a Vector3 with z = 0, so both share one write path. z is written
        // only for a real Vector3; for example, (1, 2) gives {"x":1,"y":2}.
        Vector3 v = value is Vector2 v2 ? (Vector3)v2 : (Vector3)value;
        writer.WriteStartObject();
        writer.WritePropertyName("x");
        writer.WriteValue(v.x);
        writer.WritePropertyName("y");
        writer.WriteValue(v.y);
        if (value is Vector3)
        {
            writer.WritePropertyName("z");
            writer.WriteValue(v.z);
        }
        writer.WriteEndObject();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
