/*
 * Two delegates that write an object to a LitJson JsonWriter, one untyped and one generic.
 */
using LitJson;
delegate void ExporterFunc(object obj, JsonWriter writer);

public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
