/// <summary>
/// Enum of JSON value kinds, implicitly numbered from None = 0 in listed order.
/// </summary>
public enum JsonType {
    None,

    Object,
    Array,
    String,
    Int,
    Long,
    Double,
    Boolean
}
