/// <summary>
/// Builds profile updates for the "gender" attribute. WithValue sends the enum member's name (MALE,
/// FEMALE or OTHER) as the value, and WithValueReset sends only the attribute name and the reset
/// operation.
/// </summary>
public class YandexAppMetricaGenderAttribute
{
    private const string AttributeName = "gender";

    public enum Gender
    {
        MALE,
        FEMALE,
        OTHER
    }

    public YandexAppMetricaUserProfileUpdate WithValue(Gender value) {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValue", null, value.ToString());
    }

    public YandexAppMetricaUserProfileUpdate WithValueReset() {
        return new YandexAppMetricaUserProfileUpdate(AttributeName, "withValueReset");
    }
}
