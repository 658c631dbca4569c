/*
 * Carries a key name; VoucherInit sets it from the user's language.
 */
namespace voucherlib
{
    public class Language
    {
        public string KeyName { get; set; }
    }
}
