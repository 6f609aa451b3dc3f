/// <summary>
/// Nine two-letter language codes, numbered 0 to 8 by order.
/// </summary>
public enum SuportedLanguages
{
    EN,
    FR,
    ES,
    DE,
    IT,
    RU,
    JA,
    KO,
    ZH
}
