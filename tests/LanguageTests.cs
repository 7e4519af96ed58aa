/*
 * The game language follows the current UI culture: Chinese cultures give CN and any other culture
 * gives EN; finally restores the culture for later tests.
 */
using System.Globalization;
using Util;
using Xunit;

public class LanguageTests
{
    [Theory]
    [InlineData("zh-CN", LanguageType.CN)]
    [InlineData("zh-TW", LanguageType.CN)]
    [InlineData("en-US", LanguageType.EN)]
    [InlineData("fr-FR", LanguageType.EN)]
    public void SystemLanguageGivesTheGameLanguage(string culture, LanguageType expected)
    {
        CultureInfo saved = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            Assert.Equal(expected, LanguageUtil.Instance.GetLanguageType());
        }
        finally
        {
            CultureInfo.CurrentUICulture = saved;
        }
    }
}
