using System.Windows.Forms;

namespace MivoVex.UI
{
  public class Frmsjwh : Form
  {
    public Frmsjwh(int mode) {
    }
  }
}
