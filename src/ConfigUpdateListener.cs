/// <summary>
/// Делегат для подписки на события загрузки конфигурации.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
