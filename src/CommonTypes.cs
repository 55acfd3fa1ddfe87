/// <summary>
/// Scene kind enum, plus callback delegate shapes for scheduled work and UnityEngine.WWW requests.
/// </summary>
public enum SceneType : int
{
    None = 0,
    MainCity = 1,
    Fight = 2,
    OtherCity = 3,
}

public delegate void ScheduleCallback(object param);

public delegate void WWWCallback(UnityEngine.WWW www);
