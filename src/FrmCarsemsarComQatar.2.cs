namespace Obsalin
{
    public partial class FrmCarsemsarComQatar : FrmWithCallBack
    {
    }
}
