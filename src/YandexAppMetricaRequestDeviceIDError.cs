/// <summary>
/// Ошибка при запросе идентификаторов устройства методом RequestDeviceID.
/// </summary>
public enum YandexAppMetricaRequestDeviceIDError
{
    /// <summary>
    /// Неизвестная ошибка.
    /// </summary>
    UNKNOWN,
    /// <summary>
    /// Ошибка сетевого соединения при запросе.
    /// </summary>
    NETWORK,
    /// <summary>
    /// В запросе указан неизвестный api_key.
    /// Например, запрошены параметры несуществующего или уже удаленного приложения.
    /// </summary>
    INVALID_RESPONSE,
}
