/*
 * Collects profile updates in the order they are applied, and returns the profile from each apply
 * call so calls can be chained.
 */
using System.Collections.Generic;

public class YandexAppMetricaUserProfile
{
    private readonly List<YandexAppMetricaUserProfileUpdate> Updates = new List<YandexAppMetricaUserProfileUpdate>();

    public List<YandexAppMetricaUserProfileUpdate> GetUserProfileUpdates() {
        // Returns a shallow copy, so callers changing the returned list leave the stored updates
        // untouched.
        return new List<YandexAppMetricaUserProfileUpdate>(Updates);
    }

    public YandexAppMetricaUserProfile Apply(YandexAppMetricaUserProfileUpdate update) {
        Updates.Add(update);
        return this;
    }

    /// <summary>
    /// Appends in list order; a null list throws from AddRange.
    /// </summary>
    public YandexAppMetricaUserProfile ApplyFromArray(List<YandexAppMetricaUserProfileUpdate> updates) {
        Updates.AddRange(updates);
        return this;
    }
}
