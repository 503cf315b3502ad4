/*
 * Kinds of in-game currency, where Soft is the only member and has the value 1.
 */
namespace H.Common
{
    public enum CurrencyType
    {
        Soft = 1
    }
}
