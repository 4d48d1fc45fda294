/// <summary>
/// Holds every interface text as a Russian/English pair, built once when the class is first
/// touched. Each field's constructor reads ResourceReader.Locale at that moment, so all texts share
/// the language set before first access. A pair with exactly one empty side would throw during
/// static initialization and make the whole class unusable, surfacing as a
/// TypeInitializationException. Some texts contain literal tokens or format placeholders that the
/// caller must fill before display.
/// </summary>
public static class LocalizedResources
{
    /// <summary>
    /// Paired with PurchaseSuccess below, which holds the shorter text.
    /// </summary>
    public static readonly LocalizedString PurchaseSuccessContent =
        new LocalizedString(
            "Покупка успешно произведена.",
            "Purchase successfully performed.");

    public static readonly LocalizedString PurchaseSuccess =
        new LocalizedString(
            "Спасибо.",
            "Thank you.");

    public static readonly LocalizedString GameProgressSynced =
        new LocalizedString(
            "Игровой прогресс синхронизирован",
            "Game progress synchronized");

    /// <summary>
    /// Paired with ErrorOnPurchaseTitle below; the Russian title also states that the purchase was
    /// not made.
    /// </summary>
    public static readonly LocalizedString ErrorOnPurchaseContent =
        new LocalizedString(
            "Мы уже работаем над этой проблемой.",
            "We are already working on this issue.");

    public static readonly LocalizedString ErrorOnPurchaseTitle =
        new LocalizedString(
            "Ошибка! Покупка не произведена.",
            "Purchase failed.");

    public static readonly LocalizedString Error =
        new LocalizedString(
            "Ошибка!",
            "Error!");

    public static readonly LocalizedString EmptyInput =
        new LocalizedString(
            "Вы ничего не ввели.",
            "Empty input text.");

    public static readonly LocalizedString Success =
        new LocalizedString(
            "Успешно",
            "Success");

    public static readonly LocalizedString PleaseWait =
        new LocalizedString(
            "Пожалуйста, подождите",
            "Please, wait");

    public static readonly LocalizedString Sending =
        new LocalizedString(
            "Отправка...",
            "Sending...");

    public static readonly LocalizedString LevelCompleted =
        new LocalizedString(
            "УРОВЕНЬ ПРОЙДЕН!",
            "LEVEL COMPLETED!");

    public static readonly LocalizedString Pack =
        new LocalizedString(
            "Набор",
            "Pack");

    public static readonly LocalizedString Level =
        new LocalizedString(
            "Уровень",
            "Level");

    public static readonly LocalizedString InDeveloping =
        new LocalizedString(
            "В разработке",
            "In developing");

    /// <summary>
    /// The greeting fields below give different Russian and English wordings, so Hey and Au do not
    /// map to the same English word.
    /// </summary>
    public static readonly LocalizedString SwitchLabel =
        new LocalizedString(
            "Переключи!",
            "Switch me!");

    public static readonly LocalizedString Hello =
        new LocalizedString(
            "Привет!",
            "Hello!");

    public static readonly LocalizedString Hey =
        new LocalizedString(
            "Эй!",
            "Hi!");

    public static readonly LocalizedString Au =
        new LocalizedString(
            "Ау!",
            "Hey!");

    /// <summary>
    /// The embedded newline splits the label into two lines in both languages.
    /// </summary>
    public static readonly LocalizedString ReportAnIssue =
        new LocalizedString(
            "Сообщить\nо проблеме",
            "Report\nan issue");

    public static readonly LocalizedString Continue =
        new LocalizedString(
            "Продолжить",
            "Continue");

    public static readonly LocalizedString Review =
		new LocalizedString(
			"Оценить",
			"Review");

	public static readonly LocalizedString ReviewTheGameSubTitle =
		new LocalizedString(
			"Пожалуйста, оцените игру в Google Play",
			"Please, review the game in Google Play");

	/// <summary>
	/// %PACK_INDEX% is plain text, not a format placeholder; the caller must replace it, for
	/// example with "3" to read "COMPLETED 3 PACK!". The Russian version has two spaces before the
	/// last word.
	/// </summary>
	public static readonly LocalizedString ReviewTheGameTitle =
		new LocalizedString(
			"ПОЗДРАВЛЯЕМ! ВЫ ПРЕОДОЛЕЛИ %PACK_INDEX%  НАБОР!",
			"CONGRATULATIONS! YOU HAVE COMPLETED %PACK_INDEX% PACK!");

    public static readonly LocalizedString I_understood =
        new LocalizedString(
            "Я понял",
            "I understand");

    public static readonly LocalizedString Play =
        new LocalizedString(
            "Играть",
            "Play");

    public static readonly LocalizedString Help =
        new LocalizedString(
            "Помощь",
            "Help");

    public static readonly LocalizedString Authors =
        new LocalizedString(
            "Об авторах",
            "Authors");

    public static readonly LocalizedString LevelsCompletedTitle =
        new LocalizedString(
            "Пройдено уровней",
            "Levels completed");

    /// <summary>
    /// Uses composite format placeholders, so string.Format(LevelsCompletedSubTitle.Localized, 12,
    /// 40) yields "12 of 40" in English.
    /// </summary>
    public static readonly LocalizedString LevelsCompletedSubTitle =
        new LocalizedString(
            "{0} из {1}",
            "{0} of {1}"); // 0 - count of completed level, 1 - count of all levels

    public static readonly LocalizedString Unlock =
        new LocalizedString(
            "Разблокировать",
            "Unlock");

    public static readonly LocalizedString ShareOnFacebook =
        new LocalizedString(
            "Поделиться!",
            "Share!");

    public static readonly LocalizedString Congratulations =
        new LocalizedString(
            "Поздравляем!",
            "Congratulations!");

    /// <summary>
    /// Shown as the first of two lines; BuyText_SecondLine continues the sentence.
    /// </summary>
    public static readonly LocalizedString BuyText_FirstLine =
        new LocalizedString(
            "Купите полную версию игры и получите",
			"Buy the full version of the game and get");

    /// <summary>
    /// %PAID_LEVELS_COUNT% is a literal token to replace before display, for example with 50 giving
    /// "50 new game levels!".
    /// </summary>
    public static readonly LocalizedString BuyText_SecondLine =
        new LocalizedString(
            "%PAID_LEVELS_COUNT% новых уровней!",
			"%PAID_LEVELS_COUNT% new game levels!");

    public static readonly LocalizedString BuyFooter =
        new LocalizedString(
            "Коллекция платных уровней постоянно пополняется.",
            "The collection of paid levels is regulary increasing.");

    /// <summary>
    /// States that every free level is completed, as a subtitle for the purchase texts above.
    /// </summary>
    public static readonly LocalizedString BuySubTitle =
        new LocalizedString(
            "Вы прошли все бесплатные уровни.",
			"You have completed all free levels.");

	public static readonly LocalizedString BackToMenu =
		new LocalizedString(
			"Вернуться в меню",
			"Back to the menu");

    public static readonly LocalizedString Buy =
        new LocalizedString(
            "Купить",
            "Buy");

    /// <summary>
    /// Ends without a noun, so it needs the name of a sharing service placed after it.
    /// </summary>
    public static readonly LocalizedString ShareYourAchievement =
        new LocalizedString(
            "Расскажите о своем достижении через",
            "Share you achievement using");

    public static readonly LocalizedString SendFeedback =
        new LocalizedString(
            "Написать отзыв",
            "Send feedback");

    public static readonly LocalizedString RateGame =
        new LocalizedString(
            "Оценить игру",
            "Rate the game");
}
