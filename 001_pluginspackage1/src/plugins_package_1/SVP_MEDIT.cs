/*
 * Edits the markers held in signalViewer.graphPanel.selectionAreas as a control hosted by
 * SignalPlant. The marker set comes from a filter string that selectMarkersForm resolves, either
 * silently in refrControls or through the dialog opened by btProtoMark. btProcess_Click turns the
 * checked radio button and check boxes into posOperation, val1/val2 and the tar* fields. doWork
 * then applies them to every selected marker, adding offset copies at the end. After that the
 * click handler registers undo, refreshes the main view and closes the parent form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using signalViewer;

namespace plugins_package_1
{
    /// <summary>
    /// Tool for marker editing (common properties: position, info, validity, group, channel)
    /// </summary>
    public partial class SVP_MEDIT : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set to true by setParameter; at load it makes the control take the second open form as
        /// the main view instead of the first.
        /// </summary>
        public bool directCall = false; //default called by menu 
        /// <summary>
        /// Stays null unless the linkage box is ticked and a channel was picked, and null leaves
        /// each marker's channel unchanged in doWork.
        /// </summary>
        private signalViewer.graphPanel tarChannel; //target channel (final value to set)
        /// <summary>
        /// Assigned in SVP_MEDIT_Load from Application.OpenForms, so button handlers that use it
        /// depend on Load having run.
        /// </summary>
        private signalViewer.mainView mv;

        /// <summary>
        /// Round-trips through selectMarkersForm: it is passed in with setFilter and read back from
        /// the form's filter property, so the form may rewrite it.
        /// </summary>
        string currentFilter = null;

        
        /// <summary>
        /// If the method is called from signalPlant, it defines the initial filter
        /// </summary>
        /// <param name="parameter"></param>
        public void setParameter(object parameter)
        {
            // Only a selectionMember parameter has any effect; it becomes an "#INDEX=n" filter,
            // where n is its position in the shared marker list (for example "#INDEX=3"), and the
            // controls are then refreshed.
            if (parameter is signalViewer.selectionMember)
            {
                signalViewer.selectionMember sm = (signalViewer.selectionMember)parameter;
                int position = signalViewer.graphPanel.selectionAreas.IndexOf(sm);
                currentFilter = "#INDEX=" + position.ToString();
                directCall = true;

                refrControls();
            }
        }
        /// <summary>
        /// Static, so text stored by one instance is offered by the "Use last" button of every
        /// later instance during the same run.
        /// </summary>
        static string lastUsedInfoText = "";
        

        /// <summary>
        /// One of "ABSPOS", "MOVE", "OFFSET", "EXPAND" or "DELETE"; any other value, including the
        /// empty default, leaves positions unchanged.
        /// </summary>
        public string posOperation = "";
        public string tarInfo = "";
        /// <summary>
        /// NaN means validity is not changed; the empty strings of tarInfo and tarGroup play the
        /// same role.
        /// </summary>
        public float tarValidity = float.NaN;
        public string tarGroup = "";

        /// <summary>
        /// For ABSPOS these are the new left and right indexes, for EXPAND the left and right
        /// deltas, and for MOVE and OFFSET only val1 is used as the shift.
        /// </summary>
        public float val1 = float.NaN;
        public float val2 = float.NaN;

        public string helpNamedDest = "SignalPlant.indd:Marker edit:315";
        public string helpFile = "SignalPlant.pdf";

        List<signalViewer.graphPanel> linkedChannel = new List<signalViewer.graphPanel>();
        List<signalViewer.selectionMember> selectedMarks = signalViewer.graphPanel.selectionAreas;

        public SVP_MEDIT()
        {
            InitializeComponent();
        }

        public string getDeveloperInfo()
        {
            return "Jan Novak, Example Lab, 2013";
        }
        public string getDescription()
        {
            return "Plugin for editing of markers";
        }
        public string getCategory()
        {
            return "Maintenance";
        }
        public string getName()
        {
            return "Marker edit";
        }


        /// <summary>
        /// Refresh the state of controls according to the current state of markers selection and the list of linked channels.
        /// </summary>
        public void refrControls()
        {
            // The filter is resolved without showing the form, by reading its result and filter
            // directly, so the marker count stays current on every refresh. Text boxes are
            // prefilled only when exactly one marker is selected.
            signalViewer.selectMarkersForm selectmmForm = new signalViewer.selectMarkersForm();
            selectmmForm.setFilter(currentFilter);
            selectedMarks = selectmmForm.result;
            currentFilter = selectmmForm.filter;

            if (selectedMarks.Count == 1)
            {
                signalViewer.selectionMember sm = selectedMarks[0];
                tbABSleft.Text = sm.leftIndex.ToString() ?? "";
                tbABSright.Text = sm.rightIndex.ToString() ?? "";
                if (sm.linkedChannel != null)
                {
                    // Prefill happens only for a marker that has a linked channel, and only into
                    // fields that are still empty, so text the user has typed is not overwritten.
                    if (linkedChannel.Count == 0) linkedChannel.Add(sm.linkedChannel);
                    if (tbGroup.Text.Length == 0) tbGroup.Text = sm.group;
                    if (tbInfo.Text.Length == 0) tbInfo.Text = sm.info;
                    if (tbVal.Text.Length == 0) tbVal.Text = sm.validity.ToString() ?? "";
                }
            }

            if (lastUsedInfoText.Length == 0)
            {
                btApplyLastInfo.Visible = false;
            }
            else
            {
                btApplyLastInfo.Text = "Use last:\r\n" + lastUsedInfoText;
                btApplyLastInfo.Visible = true;
            }

            if (selectedMarks.Count == 0)
            {
                btProtoMark.Text = "Click here to define area for prototype";
            }
            else
            {
                // Example: three matching marks under filter "#INDEX=3" show as "Marks: 3", a line
                // break, then "#INDEX=3".
                btProtoMark.Text = "Marks: " +
                    selectedMarks.Count.ToString() +
                    "\r\n" +
                    currentFilter;
            }


            if (linkedChannel.Count == 0)
                btTargetChannel.Text = "Click here to define target channel";
            else
                btTargetChannel.Text = linkedChannel[0].channelName;
        }

        public void doExternalRefresh()
        {
        }

        public void presetBeforeLoaded()
        {
        }

        public void presetLoaded()
        {
            // Ticks each option whose text box holds text once preset values are in place. Setting
            // rbExpand last means it wins over rbMove if both have text, because checking a radio
            // button unchecks its siblings in groupBox2.
            chInfo.Checked = tbInfo.Text.Length > 0;
            chbGroup.Checked = tbGroup.Text.Length > 0;
            chbVal.Checked = tbVal.Text.Length > 0;

            rbMove.Checked = tbMove.Text.Length > 0;
            rbOffset.Checked = tbOffset.Text.Length > 0;
            rbExpand.Checked = (tbExpandL.Text.Length > 0) || (tbExpandR.Text.Length > 0);
        }
        private void btProtoMark_Click(object sender, EventArgs e) 
        {
            signalViewer.selectMarkersForm selectmmForm = new signalViewer.selectMarkersForm();
            selectmmForm.setFilter(currentFilter);

            if(selectmmForm.ShowDialog() == DialogResult.OK)
            {
                selectedMarks=selectmmForm.result;
                currentFilter = selectmmForm.filter;
                refrControls();
            }
        }
        private void btTargetChannel_Click(object sender, EventArgs e)
        {
            signalViewer.selectChannelForm selchannelForm = new signalViewer.selectChannelForm();
            selchannelForm.regenerateList(linkedChannel);

            if (selchannelForm.ShowDialog() == DialogResult.OK)
            {
                linkedChannel.Clear();
                // The list is cleared even when nothing is selected, which leaves no target
                // channel and resets the button caption in refrControls.
                if (selchannelForm.lv.SelectedItems.Count > 0) linkedChannel.Add(mv.getGPbyName(selchannelForm.lv.SelectedItems[0].Text));
                chLink.Checked = true;
                refrControls();
            }       
        }

        private void rbDelete_CheckedChanged(object sender, EventArgs e)
        {

        }
        

        private void doWork()
        {
            // Copies made by OFFSET are collected here and appended only after the loop, so they
            // are not visited again by it.
            List<signalViewer.selectionMember> copiedMarkers = new List<selectionMember>();
            //setting position

            for (int i = 0; i < selectedMarks.Count; i++)
            {
                selectionMember work_selectionMember = selectedMarks[i];
                switch (posOperation)
                {
                    case "ABSPOS":
                        // Float values are truncated by the int casts. Examples: MOVE by 50 turns
                        // 100..200 into 150..250; EXPAND with -10 and 20 turns 100..200 into
                        // 90..220.
                        work_selectionMember.leftIndex = (int)val1;
                        work_selectionMember.rightIndex = (int)val2;
                        break;
                    case "MOVE":
                        work_selectionMember.leftIndex += (int)val1;
                        work_selectionMember.rightIndex += (int)val1;
                        break;
                    case "OFFSET":
                        // OFFSET leaves the original marker unchanged and creates a shifted copy.
                        // For example, an offset of 1000 on 100..200 with info "A" yields
                        // 1100..1200 with info "offset copy of A by 1000 samples", keeping the
                        // original's validity and channel.
                        signalViewer.selectionMember sm =
                             new selectionMember(work_selectionMember.leftIndex + (int)val1,
                                 work_selectionMember.rightIndex + (int)val1,
                                 "offset copy of " + work_selectionMember.info + " by " + val1.ToString() + " samples", work_selectionMember.linkedChannel);
                        sm.validity = work_selectionMember.validity;
                        copiedMarkers.Add(sm);
                        break;
                    case "EXPAND":
                        work_selectionMember.leftIndex += (int)val1;
                        work_selectionMember.rightIndex += (int)val2;
                        break;
                    case "DELETE":
                        // Removes the marker from the shared list itself; the property assignments
                        // below still run on the removed object.
                        signalViewer.graphPanel.selectionAreas.Remove(selectedMarks[i]);
                        break;
                    default:
                        break;
                }

                //setting properties
                if (!posOperation.Equals("OFFSET"))
                {
                    // Outside OFFSET the requested properties go onto the original marker; each is
                    // skipped when its field still holds the "no change" value.
                    if (tarChannel != null) work_selectionMember.linkedChannel = tarChannel;
                    if (tarInfo.Length > 0) work_selectionMember.info = tarInfo;
                    if (!float.IsNaN(tarValidity)) work_selectionMember.validity = tarValidity;
                    if (tarGroup.Length > 0) work_selectionMember.group = tarGroup;
                }
                else
                {
                    // The copy just added is the last list entry, so the requested properties go
                    // onto the copy rather than the source marker.
                    if (tarChannel != null) copiedMarkers[copiedMarkers.Count - 1].linkedChannel = tarChannel;
                    if (tarInfo.Length > 0) copiedMarkers[copiedMarkers.Count - 1].info = tarInfo;
                    if (!float.IsNaN(tarValidity)) copiedMarkers[copiedMarkers.Count - 1].validity = tarValidity;
                    if (tarGroup.Length > 0) copiedMarkers[copiedMarkers.Count - 1].group = tarGroup;
                }
            }
            if (copiedMarkers.Count > 0) signalViewer.graphPanel.selectionAreas.AddRange(copiedMarkers);

        }
        /// <summary>
        /// Reads the form into posOperation, val1/val2 and the tar* fields, then runs doWork,
        /// registers undo, refreshes and redraws the view, and closes the parent form.
        /// </summary>
        private void btProcess_Click(object sender, EventArgs e)
        {
            //////setting position

            if (rbABS.Checked)
            {
                posOperation = "ABSPOS";
                // float.TryParse yields 0 on failure, so unreadable text moves or sets positions
                // to 0 rather than aborting.
                float.TryParse(tbABSleft.Text, out val1);
                float.TryParse(tbABSright.Text, out val2);
            }
            if (rbMove.Checked)
            {
                posOperation = "MOVE";
                float.TryParse(tbMove.Text, out val1);
            }
            if (rbOffset.Checked)
            {
                posOperation = "OFFSET";
                float.TryParse(tbOffset.Text, out val1);
            }
            if (rbExpand.Checked)
            {
                posOperation = "EXPAND";
                float.TryParse(tbExpandL.Text, out val1);
                float.TryParse(tbExpandR.Text, out val2);
            }
            if (rbDelete.Checked)
            {
                posOperation = "DELETE";
            }
            ////setting properties
            if (chInfo.Checked)
            {
                tarInfo = tbInfo.Text;
                // Remembered for the "Use last" button only when INFO is actually applied.
                lastUsedInfoText = tarInfo;
            }

            if (chLink.Checked && linkedChannel.Count > 0) tarChannel = linkedChannel[0];
            if (chbVal.Checked)
            {
                float val = float.NaN;
                // Unlike the position fields, unreadable validity text becomes NaN, which doWork
                // treats as "leave unchanged".
                if (!float.TryParse(tbVal.Text, out val)) val = float.NaN;
                tarValidity = val;
            }
            if (chbGroup.Checked)
            {
                tarGroup = tbGroup.Text;
            }
            
            doWork();

            signalViewer.mainView.registerUndo();
            mv.refreshMarks();
            mv.rebuiltAndRedrawAll();

            //button can do what is expected even without accepting
            if (this.ParentForm != null) this.ParentForm.Close();
        }
        private void SVP_MEDIT_Load(object sender, EventArgs e)
        {
            if (directCall == false)
            {
                // Which open form is the main view depends on directCall: index 0 for a menu call,
                // index 1 when setParameter came first.
                mv = (signalViewer.mainView)System.Windows.Forms.Application.OpenForms[0];
            }
            else
            {
                mv = (signalViewer.mainView)System.Windows.Forms.Application.OpenForms[1];
            }
            refrControls();
        }
        private void rbABS_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void rbMove_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void tbInfo_TextChanged(object sender, EventArgs e)
        {
        }
        private void tbInfo_CausesValidationChanged(object sender, EventArgs e) {}
        private void tbInfo_Click(object sender, EventArgs e) { }
        private void tbInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing into a field ticks its check box, so the value is applied on Accept without a
            // separate click.
            chInfo.Checked = true;
        }
        private void tbVal_KeyPress(object sender, KeyPressEventArgs e)
        {
            chbVal.Checked = true;
        }
        private void tbGroup_KeyPress(object sender, KeyPressEventArgs e)
        {
            chbGroup.Checked = true;
        }
        private void btApplyLastInfo_Click(object sender, EventArgs e)
        {
            tbInfo.Text = lastUsedInfoText;
            chInfo.Checked = true;
        }
        /// <summary>
        /// Also wired to tbABSright, so typing in either absolute box selects the Absolute
        /// operation.
        /// </summary>
        private void tbABSleft_KeyPress(object sender, KeyPressEventArgs e)
        {
            rbABS.Checked = true;
        }
        private void tbMove_KeyPress(object sender, KeyPressEventArgs e)
        {
            rbMove.Checked = true;
        }
        private void tbOffset_KeyPress(object sender, KeyPressEventArgs e)
        {
            rbOffset.Checked = true;
        }
        /// <summary>
        /// Also wired to tbExpandR, so either expand box selects Expand.
        /// </summary>
        private void tbExpandL_KeyPress(object sender, KeyPressEventArgs e)
        {
            rbExpand.Checked = true;
        }
    }
}
