/*
 * Grid cell contents: negative markers, Empty at zero, then Persian letters.
 */
namespace Models.Constraints
{
    public enum CellValue
    {
        /// <summary>
        /// Markers take -2, -1 and 0, below every letter code, so they never clash with a letter.
        /// </summary>
        NonCell = -2,
        Null = -1,
        Empty = 0,
        /// <summary>
        /// Each letter's value is its Unicode code point, so (CellValue)'ب' gives Be and
        /// (char)CellValue.Be gives 'ب'.
        /// </summary>
        Alef = 'ا',
        Be = 'ب',
        Pe = 'پ',
        Te = 'ت',
        Se = 'ث',
        Jim = 'ج',
        Che = 'چ',
        He = 'ح',
        Khe = 'خ',
        Dal = 'د',
        Zal = 'ذ',
        Re = 'ر',
        Ze = 'ز',
        Zhe = 'ژ',
        Sin = 'س',
        Shin = 'ش',
        Sad = 'ص',
        Zad = 'ض',
        Ta = 'ط',
        Za = 'ظ',
        Ayn = 'ع',
        Ghayn = 'غ',
        Fe = 'ف',
        Qaf = 'ق',
        Kaf = 'ک',
        Ghaf = 'گ',
        Laam = 'ل',
        Mim = 'م',
        Nun = 'ن',
        Vav = 'و',
        Hee = 'ه',
        Ye = 'ی',
    }
}
