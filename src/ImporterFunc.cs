/// <summary>
/// Delegates that convert one value to another: one from object to object, and one generic from
/// TJson to TValue.
/// </summary>
delegate object ImporterFunc (object input);

public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
