/// <summary>
/// Internal enum of five conditions, implicitly numbered zero to four in listed order.
/// </summary>
internal enum Condition {
    InArray,
    InObject,
    NotAProperty,
    Property,
    Value
}
