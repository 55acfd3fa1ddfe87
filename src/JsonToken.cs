/// <summary>
/// Enum of JSON token kinds, implicitly numbered from None = 0 in listed order.
/// </summary>
public enum JsonToken {
    None,
    
    ObjectStart,
    PropertyName,
    ObjectEnd,

    ArrayStart,
    ArrayEnd,

    Int,
    Long,
    Double,
    String,
    Boolean,
    Null
}
