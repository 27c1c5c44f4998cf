/*
 * Checks that a user profile keeps attribute updates in the order applied, singly or from a list,
 * each with its attribute name, method name and value.
 */
using System.Collections.Generic;
using Xunit;

public class ProfileTests
{
    [Fact]
    public void UpdatesAreCollectedInOrderAndHandedOutAsCopies()
    {
        YandexAppMetricaUserProfile profile = new YandexAppMetricaUserProfile()
            .Apply(new YandexAppMetricaGenderAttribute().WithValue(YandexAppMetricaGenderAttribute.Gender.FEMALE))
            .Apply(new YandexAppMetricaNameAttribute().WithValueReset())
            .ApplyFromArray(new List<YandexAppMetricaUserProfileUpdate> { new YandexAppMetricaNotificationsEnabledAttribute().WithValue(true) });

        List<YandexAppMetricaUserProfileUpdate> updates = profile.GetUserProfileUpdates();
        // Clearing the returned list leaves the profile's own list intact, so the next call still
        // sees all three.
        updates.Clear();
        updates = profile.GetUserProfileUpdates();

        Assert.Equal(new[] { "gender", "name", "notificationsEnabled" }, updates.ConvertAll(u => u.AttributeName));
        Assert.Equal(new[] { "withValue", "withValueReset", "withValue" }, updates.ConvertAll(u => u.MethodName));
        Assert.Equal("FEMALE", updates[0].Value);
        Assert.Null(updates[1].Value);
        Assert.Equal(true, updates[2].Value);
    }
}
