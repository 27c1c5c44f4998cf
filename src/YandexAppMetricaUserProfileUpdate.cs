/// <summary>
/// One change of a profile attribute: the attribute, the method that applies it, and its key and
/// value, which a reset leaves null. Held as given for whoever sends the profile.
/// </summary>
public class YandexAppMetricaUserProfileUpdate
{
    public readonly string AttributeName;
    public readonly string MethodName;
    public readonly string Key;
    public readonly object Value;

    public YandexAppMetricaUserProfileUpdate(string attributeName, string methodName, string key, object value) {
        AttributeName = attributeName;
        MethodName = methodName;
        Key = key;
        Value = value;
    }

    public YandexAppMetricaUserProfileUpdate(string attributeName, string methodName) : this(attributeName, methodName, null, null) {
    }
}
