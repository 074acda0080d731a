namespace GenuineLogViewer
{
  #region Using directives


  using UtilityLibrary;
  using GenuineLogViewer.UserInterface;

  #endregion

  #region Enums: ListOfAttachedImages

  /// <summary>
  /// Серии иконок.
  /// </summary>
  public enum ListOfAttachedImages
  {
    /// <summary>
    /// загрузить с жесткого диска
    /// </summary>
    Load,
    /// <summary>
    /// печатать
    /// </summary>
    Print,
    /// <summary>
    /// записи журнала
    /// </summary>
    Records,
    /// <summary>
    /// поле
    /// </summary>
    Field,
    /// <summary>
    /// свойство
    /// </summary>
    Property,
    /// <summary>
    /// связь объектов
    /// </summary>
    LinkedObjects,
    /// <summary>
    /// составной объект
    /// </summary>
    CompoundObject,
    /// <summary>
    /// совокупные данные
    /// </summary>
    AB,
    /// <summary>
    /// свойства
    /// </summary>
    Properties,
    /// <summary>
    /// сохранить содержимое
    /// </summary>
    SaveContent,
    /// <summary>
    /// шестнадцатеричный просмотр
    /// </summary>
    HexView,
    /// <summary>
    /// сообщение
    /// </summary>
    Message,
    /// <summary>
    /// удаленный хост
    /// </summary>
    RemoteHost,
    /// <summary>
    /// Совершить обращение.
    /// </summary>
    MadeInvocation,
    /// <summary>
    /// Обращения ядра.
    /// </summary>
    BroadcastEngineInvocation,
    /// <summary>
    /// Совершенные обращения.
    /// </summary>
    PerformedInvocation,
    /// <summary>
    /// Информация о совершаемом методе.
    /// </summary>
    MethodInfo,
    /// <summary>
    /// Подключения.
    /// </summary>
    Connections,
    /// <summary>
    /// Событие.
    /// </summary>
    ChannelEvent,
    /// <summary>
    /// Пользовательская сессия.
    /// </summary>
    SecuritySession,
    /// <summary>
    /// Дополнительная информация об объекте.
    /// </summary>
    DebugRecords,
    /// <summary>
    /// Копировать.
    /// </summary>
    Copy,
    /// <summary>
    /// Окно с кругом и линией.
    /// </summary>
    WindowWithCircleAndLine,
    /// <summary>
    /// Направление соединения.
    /// </summary>
    Connect,
  }

  #endregion
}
