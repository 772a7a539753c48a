using System.Windows.Forms;

namespace MivoVex.UI
{
  public class FrmWxdj : Form
  {
  }
}
