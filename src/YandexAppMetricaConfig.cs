/// <summary>
/// The configuration handed to ConfigUpdateHandler. Nothing here reads it, so it has no members.
/// </summary>
public class YandexAppMetricaConfig
{
}
