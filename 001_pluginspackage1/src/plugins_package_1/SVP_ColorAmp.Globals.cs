/*
 * Holds the plugin's drawing state: margins, bitmap size, the color-map index, per-channel data
 * arrays, selection state, marker filters and kurtosis statistics. The constructor runs
 * InitializeComponent first, so the designer-created controls exist before refrControls runs. It
 * then takes marksList from a selectMarkersForm that has been set up with marksFilter but not
 * shown.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using signalViewer;

namespace plugins_package_1
{
  public partial class SVP_ColorAmp : UserControl
  {
    #region draw vars
    #region private global vars

    /// <summary>
    /// Pixel margins around the graph area. topBorder also offsets the row arithmetic in exactY.
    /// </summary>
    int topBorder = 30;
    int leftBorder = 50;
    int rightBorder = 50;
    int bottomBorder = 30;

    int bmpWidth = 640;
    int bmpHeight = 480;
    /// <summary>
    /// Index into mainView.jetMaps. The Load handler uses it as the initial combo selection, and
    /// the combo handler updates it.
    /// </summary>
    int selectedJetMap = 4;
    private mainView mv;




    float[] avgs;
    float[] multipliers;

    float maximalMultiplier = 0f;

    float[][] sourceData;
    float[][] maxData;

    int gWidth;
    int gHeight;

    int leftData;
    int rightData;
    int numData;
    float pixelBlockSize;

    float sensitivity = 1f;
    string[] methods = { "Max", "Avg" };
    int methodUsed;
    int mouseY;
    int mouseX;

    int leftSetBorder = 100;
    int bottSetBorder = 100;
    bool modifyingStart = true;

    selection justCreatedSelection;
    bool modyfingChannelsSelection = false;

    selection potentialChannelSelection;
    System.Windows.Forms.ToolTip pbxToolTip = new System.Windows.Forms.ToolTip();

    List<selection> validChannels = new List<selection>();


    //filters
    string marksFilter = "";
    /// <summary>
    /// Passed to the marker dialog and replaced by the filter the dialog returns when the user
    /// confirms with OK.
    /// </summary>
    string currentFilter = "";

    private List<selectionMember> sms = new List<selectionMember>();

    //kurtosis/kurt
    statistics[] chanStats;
    float globalKurtAVG;
    float globalKurtSTD;
    float globalKurtMED;
    float kurtThreshold;
    List<graphPanel> suspiciousChannels = new List<graphPanel>();
    #endregion


    #endregion
    #region signals plant staff
    public SVP_ColorAmp()
    {
      InitializeComponent();
      selectMarkersForm smf = new selectMarkersForm();
      smf.setFilter(marksFilter);
      this.marksList = smf.result;
      refrControls();
    }
    #endregion
  }
}
