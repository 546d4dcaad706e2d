/*
 * Character-class values for CSV import, each a distinct power of two from 0x01 to 0x10, so
 * several can be ORed into one number.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.Csv
{
    enum StateField
    {
        Digit = 0x01,
        Punctuation = 0x02,
        Control = 0x04,
        Symbol = 0x08,
        Letter = 0x10
    };
}
