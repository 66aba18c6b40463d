/*
 * Opens the marker dialog seeded with the current filter and, on OK, stores the chosen marks and
 * filter and refreshes the controls.
 */
using System;
using System.Windows.Forms;

using signalViewer;

namespace plugins_package_1
{
  public partial class SVP_ColorAmp : UserControl
  {
    private void btMarks_Click(object sender, EventArgs e)
    {
      selectMarkersForm smf = new selectMarkersForm();
      smf.setFilter(marksFilter);

      if (smf.ShowDialog() == DialogResult.OK)
      {
        this.marksList = smf.result;
        this.marksFilter = smf.filter;
        refrControls();
      }


    }
  }
}
