/// <summary>
/// Builds updates for the "name" attribute: a "withValue" update carrying the given string, or a
/// "withValueReset" update that carries no value.
/// </summary>
public class YandexAppMetricaNameAttribute
{
    private const string AttributeName = "name";

    public YandexAppMetricaUserProfileUpdate WithValue(string value) {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValue", null, value);
    }

    public YandexAppMetricaUserProfileUpdate WithValueReset() {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValueReset");
    }
}
