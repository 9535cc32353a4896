namespace DrabeTra
{
    public class SolsaLio_List
    {
    }
}
