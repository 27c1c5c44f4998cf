/// <summary>
/// Builds updates for the "notificationsEnabled" attribute: a "withValue" update carrying the given
/// bool, or a "withValueReset" update that passes only the attribute name and operation.
/// </summary>
public class YandexAppMetricaNotificationsEnabledAttribute
{
    private const string AttributeName = "notificationsEnabled";

    public YandexAppMetricaUserProfileUpdate WithValue(bool value) {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValue", null, value);
    }

    public YandexAppMetricaUserProfileUpdate WithValueReset() {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValueReset");
    }
}
