namespace FA.Business
{
    public class DmCp : FA.Business.BusinessTier
    {
        public DmCp() { }
    }
}
