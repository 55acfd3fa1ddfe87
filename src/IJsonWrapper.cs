/*
 * Contract for a JSON value that can act as an array, an object or a scalar. Type checks, typed
 * getters and setters, and JSON output all live on one wrapper.
 */
using LitJson;
using System.Collections;
using System.Collections.Specialized;

/// <summary>
/// Because it inherits both IList and IOrderedDictionary, an implementer must support index access
/// for arrays and key access for objects.
/// </summary>
public interface IJsonWrapper : IList, IOrderedDictionary
{
    bool IsArray   { get; }
    bool IsBoolean { get; }
    bool IsDouble  { get; }
    bool IsInt     { get; }
    bool IsLong    { get; }
    bool IsObject  { get; }
    bool IsString  { get; }

    bool GetBoolean ();
    double  GetDouble  ();
    int     GetInt     ();
    JsonType GetJsonType ();
    long    GetLong    ();
    string  GetString  ();

    void SetBoolean (bool val);
    void SetDouble  (double val);
    void SetInt     (int val);
    void SetJsonType (JsonType type);
    void SetLong    (long val);
    void SetString  (string val);

    string ToJson ();
    void   ToJson (JsonWriter writer);
}
