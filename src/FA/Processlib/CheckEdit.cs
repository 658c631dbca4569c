using FA.Global;

namespace Processlib
{
    public static class CheckEdit
    {
        /// <summary>
        /// True while the voucher may still be edited or deleted. A later document that took
        /// goods from it (a supplier return ct67 or a quality check ctqc, not a draft) makes it
        /// processed: false with is_edit 1.
        /// </summary>
        public static bool PoProcess(string stt_rec, string ma_ct, ref int is_edit)
        {
            bool linked = Public.cn.Query(
                "SELECT 1 FROM ct67 a JOIN ph67 b ON b.stt_rec = a.stt_rec WHERE a.stt_rec_pr1 = @p0 AND b.status <> '0'" +
                " UNION ALL SELECT 1 FROM ctqc a JOIN phqc b ON b.stt_rec = a.stt_rec WHERE a.stt_rec_pr1 = @p0 AND b.status <> '0'" +
                " LIMIT 1", stt_rec ?? "").Rows.Count > 0;
            is_edit = linked ? 1 : 0;
            return !linked;
        }
    }
}
