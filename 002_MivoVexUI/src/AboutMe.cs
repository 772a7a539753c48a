using System.Windows.Forms;

namespace MivoVex.UI
{
  public class AboutMe : Form
  {
  }
}
