/*
 * Hosts one plugin object in a window. A plugin that is a Control is docked under a toolbar. The
 * form reaches the plugin by reflection: the methods doExternalRefresh, setParameter,
 * presetBeforeLoaded and presetLoaded, and the string fields helpFile and helpNamedDest, are used
 * only when the plugin type has them. A preset is a set of tab-separated lines, each holding a
 * control tag and its URI-escaped property value. The controls are found by walking the plugin's
 * control tree for tags that contain a colon. On Shown, the last preset in
 * ApplicationData/SignalPlant/presets is loaded if the file exists, and on FormClosing the current
 * values are written back to it.
 */
namespace signalViewer
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Window hosting one plugin instance (its UserControl docked inside). Keeps the plugin's preset: the values of the controls
    /// tagged "key:Property" (Text, Checked, rbChecked, NUD_Value, ComboIndex); the last one is restored when shown (after the plugin's own Load) and stored on closing.
    /// </summary>
    public class standardPluginForm : Form
    {
        public object pluginInstance;
        public generalPlugin plugin;
        private ToolStrip ts;
        private ToolStripButton btPin;
        private ToolStripButton btHelp;
        private ToolStripButton btLoadPreset;
        private ToolStripButton btSavePreset;

        public standardPluginForm(generalPlugin plugin, object pluginInstance)
        {
            this.plugin = plugin;
            this.pluginInstance = pluginInstance;
            this.InitializeComponent();
            this.Text = plugin.name;
            Control c = pluginInstance as Control;
            if (c != null)
            {
                // The client area is the plugin's size plus the toolbar's height, so the plugin
                // keeps its own size after it is docked with Fill.
                base.ClientSize = new Size(c.Width, c.Height + this.ts.Height);
                c.Dock = DockStyle.Fill;
                base.Controls.Add(c);
                // Bringing the control to the front makes WinForms dock it last, so Fill takes
                // only the space the Top toolbar leaves free.
                c.BringToFront();
            }
            // Help is shown only when the plugin has a public field helpFile that holds a non-null
            // string.
            this.btHelp.Visible = this.instanceField("helpFile") != null;
        }

        public void doExternalRefresh()
        {
            this.callInstance("doExternalRefresh");
        }

        public void setParameter(object parameter)
        {
            this.callInstance("setParameter", parameter);
        }

        private void callInstance(string method, params object[] args)
        {
            if (this.pluginInstance == null)
            {
                return;
            }
            // The lookup is for a public method with no parameters, or with exactly one object
            // parameter when an argument is passed. A missing method is skipped without an error.
            MethodInfo mi = this.pluginInstance.GetType().GetMethod(method, (args.Length == 0) ? Type.EmptyTypes : new Type[] { typeof(object) });
            if (mi != null)
            {
                // An exception thrown inside the plugin method reaches the caller wrapped in a
                // TargetInvocationException.
                mi.Invoke(this.pluginInstance, args);
            }
        }

        private string instanceField(string name)
        {
            FieldInfo fi = (this.pluginInstance == null) ? null : this.pluginInstance.GetType().GetField(name);
            // A field whose value is not a string counts as absent and yields null.
            return (fi == null) ? null : (fi.GetValue(this.pluginInstance) as string);
        }

        private string lastPresetFile()
        {
            // The file name comes from the runtime type name, so every instance of one plugin type
            // shares a single last-preset file.
            return Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SignalPlant"), "presets"), this.pluginInstance.GetType().Name + ".preset");
        }

        /// <summary>All controls with a preset tag "key:Property".</summary>
        private static void presetControls(Control parent, List<Control> found)
        {
            foreach (Control c in parent.Controls)
            {
                string tag = c.Tag as string;
                // The colon must come after at least one character, so a tag such as ":Text" is
                // not a preset tag. Every control is searched recursively, tagged or not, which
                // reaches controls nested in panels.
                if (tag != null && tag.IndexOf(':') > 0)
                {
                    found.Add(c);
                }
                presetControls(c, found);
            }
        }

        private static PropertyInfo presetProperty(Control c)
        {
            // The part after the last colon names the property, and three aliases are mapped to
            // real property names; for example, "gain:NUD_Value" reads Value. GetProperty returns
            // null when the control lacks that property, and such controls are skipped.
            string prop = ((string)c.Tag).Substring(((string)c.Tag).LastIndexOf(':') + 1);
            switch (prop)
            {
                case "rbChecked":
                    prop = "Checked";
                    break;
                case "NUD_Value":
                    prop = "Value";
                    break;
                case "ComboIndex":
                    prop = "SelectedIndex";
                    break;
            }
            return c.GetType().GetProperty(prop);
        }

        private void savePreset(string fileName)
        {
            List<Control> found = new List<Control>();
            presetControls((Control)this.pluginInstance, found);
            List<string> lines = new List<string>();
            foreach (Control c in found)
            {
                PropertyInfo pi = presetProperty(c);
                if (pi != null)
                {
                    // The key is the whole tag. The value is formatted with the invariant culture
                    // and escaped, so tabs or line breaks inside a text cannot break the
                    // one-line-per-control format.
                    lines.Add((string)c.Tag + "\t" + Uri.EscapeDataString(Convert.ToString(pi.GetValue(c, null), CultureInfo.InvariantCulture) ?? ""));
                }
            }
            // The presets folder is created before the first write.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllLines(fileName, lines.ToArray());
        }

        private void loadPreset(string fileName)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(fileName))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                {
                    // Lines with no tab, or with a tab in first position, are ignored. A repeated
                    // tag keeps its last value, and every control carrying that tag receives it.
                    values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                }
            }
            List<Control> found = new List<Control>();
            presetControls((Control)this.pluginInstance, found);
            // The hooks are called around the whole update: once before any value is set and once
            // after all of them. Controls with no entry in the file keep their current values.
            this.callInstance("presetBeforeLoaded");
            foreach (Control c in found)
            {
                PropertyInfo pi = presetProperty(c);
                if (pi != null && values.ContainsKey((string)c.Tag))
                {
                    try
                    {
                        // The stored text is converted to the property's type, so "3.5" becomes a
                        // decimal for Value and "True" becomes a bool for Checked. A failure, such
                        // as a value outside a NumericUpDown's range, is logged for that control
                        // and the remaining controls are still set.
                        pi.SetValue(c, Convert.ChangeType(values[(string)c.Tag], pi.PropertyType, CultureInfo.InvariantCulture), null);
                    }
                    catch (Exception ex)
                    {
                        mainView.log(ex, "preset " + (string)c.Tag, this);
                    }
                }
            }
            this.callInstance("presetLoaded");
        }

        private void standardPluginForm_Shown(object sender, EventArgs e)
        {
            // Presets work only for plugins that are Controls, because the control walk casts the
            // plugin to Control.
            if (this.pluginInstance is Control && File.Exists(this.lastPresetFile()))
            {
                this.loadPreset(this.lastPresetFile());
            }
        }

        private void standardPluginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.pluginInstance is Control)
            {
                // Every close overwrites the last-preset file, including after a preset was loaded
                // from another file.
                this.savePreset(this.lastPresetFile());
            }
        }

        private void btPin_Click(object sender, EventArgs e)
        {
            base.TopMost = !base.TopMost;
            this.btPin.Image = base.TopMost ? Properties.Resources.pin_down : Properties.Resources.pin_up;
        }

        private void btHelp_Click(object sender, EventArgs e)
        {
            mainView.openHelpFile(this.instanceField("helpFile"), this.instanceField("helpNamedDest"));
        }

        private void btLoadPreset_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Preset|*.preset";
            // The Control check runs first, so no dialog opens for a plugin that is not a Control.
            if (this.pluginInstance is Control && ofd.ShowDialog() == DialogResult.OK)
            {
                this.loadPreset(ofd.FileName);
            }
        }

        private void btSavePreset_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Preset|*.preset";
            if (this.pluginInstance is Control && sfd.ShowDialog() == DialogResult.OK)
            {
                this.savePreset(sfd.FileName);
            }
        }

        private void InitializeComponent()
        {
            this.ts = new ToolStrip();
            this.btPin = new ToolStripButton();
            this.btHelp = new ToolStripButton();
            this.btLoadPreset = new ToolStripButton();
            this.btSavePreset = new ToolStripButton();
            this.ts.SuspendLayout();
            base.SuspendLayout();
            this.btPin.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btPin.Image = Properties.Resources.pin_up;
            this.btPin.ToolTipText = "Keep on top";
            this.btPin.Click += new EventHandler(this.btPin_Click);
            this.btHelp.Text = "Help";
            this.btHelp.Click += new EventHandler(this.btHelp_Click);
            this.btLoadPreset.Text = "Load preset";
            this.btLoadPreset.Click += new EventHandler(this.btLoadPreset_Click);
            this.btSavePreset.Text = "Save preset";
            this.btSavePreset.Click += new EventHandler(this.btSavePreset_Click);
            this.ts.Items.AddRange(new ToolStripItem[] { this.btPin, this.btLoadPreset, this.btSavePreset, this.btHelp });
            this.ts.Dock = DockStyle.Top;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.ts);
            base.Name = "standardPluginForm";
            base.StartPosition = FormStartPosition.Manual;
            base.Shown += new EventHandler(this.standardPluginForm_Shown);
            base.FormClosing += new FormClosingEventHandler(this.standardPluginForm_FormClosing);
            this.ts.ResumeLayout(false);
            this.ts.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
