using System.Windows.Forms;

namespace MivoVex.UI
{
  public class FrmGnset : Form
  {
  }
}
