/*
 * These are script command handlers on the main form, plus a few drawing, scaling and status
 * helpers. Each COMMAND_ method takes the raw command text. It finds option groups such as
 * CHANNEL(...), WINDOW(...) or MARKS(...) with IndexOf and either insideAbbrevs or manual
 * Substring arithmetic, and picks the graph panels whose channelName passes respectsFilter. It
 * then derives a new dataCacheLevel, moves or adds marks in the static graphPanel.selectionAreas,
 * or stores results in globalVariables. Most handlers finish with rebuiltAndRedrawAll so the view
 * reflects the change. They share gpList, graphPanel.selectionAreas, globalVariables,
 * sampleFrequency and currentFile, so one script command can read what an earlier one stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using signalViewer.MathUtils;

namespace signalViewer
{
    public partial class mainView : Form, IMessageFilter
    {
        /// <summary>
        /// Command for computing expression SKW in windows
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_EXPT(string par)
        {
            // A negative index means the channel was not found; this is checked only after the
            // options are parsed.
            int iV1 = getChannelIndexByName("V1"), iV6 = getChannelIndexByName("V6");

            // These defaults are kept when ENV( is absent or does not split into exactly two
            // parts.
            float F1 = 500, F2 = 1000;

            // The test is "> 0", not ">= 0", so an option is only recognised after the start of
            // par; the command name is expected to come first.
            if (par.IndexOf("ENV(") > 0)
            {
                // The text from ENV( onward goes through insideAbbrevs and is split on ';'. If
                // that yields "300;800", F1 becomes 300 and F2 becomes 800.
                string[] parst = insideAbbrevs(par.Substring(par.IndexOf("ENV("))).Split(';');
                if (parst.Length == 2)
                {
                    // A part that fails to parse still overwrites its default, because
                    // float.TryParse sets its out value to 0 on failure.
                    float.TryParse(parst[0], out F1);
                    float.TryParse(parst[1], out F2);
                }
            }

            // Zero means no second low-pass pass; a SMOOTH value that does not parse also leaves
            // it at 0.
            float fsmooth = 0;
            if (par.IndexOf("SMOOTH(") > 0)
            {
                float.TryParse(insideAbbrevs(par.Substring(par.IndexOf("SMOOTH("))), out fsmooth);
            }

            // Both variables are set to NaN so a later script reads a defined value. The other
            // @EXP_ variables keep whatever they held before.
            if (iV1 < 0 || iV6 < 0)
            {
                globalVariables.setVar("@EXP_SKW", float.NaN);
                globalVariables.setVar("@EXP_KUR", float.NaN);

                return "Cannot get V1 or V6";
            }
            else
            {
                // One second of samples is dropped at each end so the shifted copies below stay in
                // range. For example, 10000 samples at 500 Hz give offset 500 and length 9000.
                // Channel 0, level 0 sets the length for both channels.
                int offset = (int)(1 * sampleFrequency);
                int length = gpList[0].dataCache[0].data.Count - 2 * offset;

                // The V1 and V6 filters run concurrently. Each task writes only its own result
                // variable, and WaitAll must finish before either array is read.
                Task[] tasks = new Task[2];
                float[] v1 = new float[length];
                float[] v6 = new float[length];

                // These allocations are replaced by the arrays that FFT_filter returns inside the
                // tasks.
                float[] fftenv1 = new float[length];
                float[] fftenv6 = new float[length];

                tasks[0] = Task.Run(() =>
                {
                    // The raw level-0 data is filtered with the F1..F2 band and a rectangular
                    // window. When fsmooth is positive, the result is filtered again from 0 to
                    // fsmooth.
                    fftenv1 = FFT.FFT_filter(gpList[iV1].dataCache[0].data.ToArray(),
                        F1, F2, false, true, WindowingFunction.windowsType.Rectangular, 0);
                    // здесь тоже можно смазать
                    if (fsmooth > 0) fftenv1 = FFT.FFT_filter(fftenv1, 0, fsmooth, false, false, 0, 0);
                });

                tasks[1] = Task.Run(() =>
                {
                    fftenv6 = FFT.FFT_filter(gpList[iV6].dataCache[0].data.ToArray(),
                    F1, F2, false, true, WindowingFunction.windowsType.Rectangular, 0);
                    if (fsmooth > 0) fftenv6 = FFT.FFT_filter(fftenv6, 0, fsmooth, false, false, 0, 0);
                });

                Task.WaitAll(tasks);

                // The number of lags covers half a second: at 500 Hz, corrInt is 250.
                int corrInt = (int)(0.25f * sampleFrequency * 2f);

                float[] v1window = new float[corrInt];

                // V1 is copied once and stays fixed while the V6 segment slides across the lags.
                Array.Copy(fftenv1, offset, v1, 0, v1.Length);

                float Xt = 0;
                float XT_num = 0;
                // Lag ii shifts V6 by ii - corrInt/2 samples. With corrInt 250 that runs from -125
                // to +124, which stays inside the one-second margin.
                for (int ii = 0; ii < corrInt; ii++)
                {
                    int offv6 = ii - corrInt / 2;
                    Array.Copy(fftenv6, offset + offv6,
                        v6, 0, v6.Length);

                    // Each entry of v1window is the correlation at one lag, so the array becomes a
                    // cross-correlation curve.
                    v1window[ii] = Correlation(v1, v6);
                    // Correlations weighted by their index, used with the sum below to find the
                    // curve's centroid.
                    XT_num += ii * v1window[ii];
                }

                // Max, skewness, kurtosis, median, average and minimum are all taken over the
                // correlation curve, not over the signals.
                statistics stats = new statistics(null, v1window.ToList(), 0, 0);
                // The centroid index minus half the lag count gives the centroid lag in samples. A
                // curve centred on index 125 with corrInt 250 gives Xt ≈ 0.
                Xt = XT_num / stats.sum - corrInt / 2;

                // The results are published as global variables so later commands, such as
                // LOG_VARS, can read them.
                globalVariables.setVar("@EXP_MAX", stats.max);
                globalVariables.setVar("@EXP_SKW", stats.skewness);
                globalVariables.setVar("@EXP_KUR", stats.kurtosis);
                globalVariables.setVar("@EXP_MED", stats.med);
                globalVariables.setVar("@EXP_AVG", stats.avg);
                globalVariables.setVar("@EXP_MIN", stats.min);
                globalVariables.setVar("@EXP_XT", Xt);
                globalVariables.setVar("@EXP_CL", corrInt);
                globalVariables.setVar("@EXP_F1", F1);
                globalVariables.setVar("@EXP_F2", F2);
                globalVariables.setVar("@EXP_FSMOOTH", fsmooth);

                return "Done - MAX=" + stats.max + " SKW=" + stats.skewness + " KUR=" + stats.kurtosis
                    + " Xt=" + Xt + " CorrL=" + corrInt + " F1=" + F1 + " F2=" + F2 + " FSMOOTH=" + fsmooth;

            }

        }

        /// <summary>
        /// Commeand for Moving curtosis computing
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_MOVING_CURT(string par)
        {
            // The window is fixed at 200 samples; par is not read.
            int WSIZE = 200;

            // Only the first panel's level 0 is processed.
            graphPanel g = gpList[0];
            dataCacheLevel d = g.dataCache[0];

            // The window trails from i, and the loop stops at Count - WSIZE. With 1000 samples,
            // entries 800..999 stay 0.
            float[] res = new float[d.data.Count];
            float[] tm = new float[WSIZE];

            for (int i = 0; i < res.Length - WSIZE; i++)
            {
                // Each pass copies the 200 samples that start at i.
                d.data.CopyTo(i, tm, 0, tm.Length);

                statistics stat = new statistics(null, tm.ToList());
                res[i] = stat.kurtosis;
            }

            // The new level is appended without becoming current, and its zoomed cache must be
            // built before it can be drawn.
            g.dataCache.Add(new dataCacheLevel("KURTOSIS W=" + WSIZE, res.ToList()));
            g.dataCache[g.dataCache.Count - 1].rebuildZoomedCache();

            rebuiltAndRedrawAll();

            return "done";
        }

        /// <summary>
        /// Dirty way to double array
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_DOUBLE(string par)
        {
            // Every cache level of every panel becomes its own data twice in a row, so 1000
            // samples become 2000; marks are not moved.
            foreach (graphPanel g in gpList)
            {
                foreach (dataCacheLevel l in g.dataCache)
                {
                    l.data.AddRange(l.data);
                    // Each level's zoomed cache is rebuilt after its data changes length.
                    l.rebuildZoomedCache();
                }
            }
            rebuiltAndRedrawAll();

            return "done";
        }

        /// <summary>
        /// Return statistics for channel
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_STATS(string par)
        {
            Stopwatch sw = new Stopwatch();
            sw.Restart();

            // The channel pattern is fixed and par is not read.
            string pl = "V1|V2|V3|V4|V5|V6";
            List<graphPanel> linkedChannels = new List<graphPanel>();
            // find channel that are linked
            for (int i = 0; i < this.gpList.Count; i++)
            {
                // Only panels whose names pass respectsFilter for the pattern are included.
                if (respectsFilter(this.gpList[i].channelName, pl))
                {
                    linkedChannels.Add(this.gpList[i]);
                }
            }

            // Stops before any variable is written if no panel matches.
            if (linkedChannels.Count == 0)
            {
                return "No linked channels";
            }

            for (int i = 0; i < linkedChannels.Count; i++)
            {
                // The variation range of the current level is max minus min. It is stored as
                // @<channel>_VR, e.g. @V1_VR. LINQ Max throws on an empty list.
                float val = linkedChannels[i].dataCache[linkedChannels[i].currentDataChace].data.Max()
                    - linkedChannels[i].dataCache[linkedChannels[i].currentDataChace].data.Min();

                globalVariables.setVar("@" + linkedChannels[i].channelName + "_VR", val);
            }

            return "Done";
        }

        /// <summary>
        /// Just do nothing for 1 second
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_WAIT1S(string par)
        {
            // The loop spins the calling thread for the whole 1000 ms instead of sleeping.
            Stopwatch sw = new Stopwatch();
            sw.Restart();
            do
            { }
            while (sw.ElapsedMilliseconds < 1000);

            return "Done";
        }

        /// <summary>
        /// Create variation range dataset
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_VARRANGE(string par)
        {
            // The first open form must be a mainView, or the cast throws; channels and redraw go
            // through that form.
            mainView formTocheck = (mainView)Application.OpenForms[0];
            string res = "Done";

            // build datachain
            string pl = "*";
            // Channels are collected only when a CHANNEL( option is present; otherwise the list
            // stays empty and the command returns early.
            List<graphPanel> linkedChannels = new List<graphPanel>();
            int windowLeng = 40;


            if (par.IndexOf("CHANNEL(") > 0)
            {
                // The closing bracket is the first ')' anywhere in par, so CHANNEL(...) must close
                // before any other option. "CHANNEL(V1) WINDOW(0.2)" gives st "V1)" and then pl
                // "V1".
                int start = par.IndexOf(")");
                int end = par.IndexOf("CHANNEL(") + "CHANNEL(".Length;
                string st = par.Substring(end, start - end + 1);
                pl = st.Substring(0, st.Length - 1);
                // find channel that are linked
                for (int i = 0; i < formTocheck.gpList.Count; i++)
                {
                    if (respectsFilter(formTocheck.gpList[i].channelName, pl))
                    {
                        linkedChannels.Add(formTocheck.gpList[i]);
                    }
                }
            }

            if (linkedChannels.Count == 0)
            {
                return "No linked channels";
            }

            // Any window value, including this default "40", is multiplied by sampleFrequency
            // below.
            string wind = "40";
            if (par.IndexOf("WINDOW") > 0)
            {
                wind = insideAbbrevs(par.Substring(par.IndexOf("WINDOW")));
            }

            try
            {
                // The window is converted from seconds to samples: 0.2 at 500 Hz gives 100. A
                // conversion exception is returned as the command result.
                windowLeng = (int)Math.Round(convertToSingleGeneral(wind) * mainView.sampleFrequency);
            }
            catch (Exception e)
            {
                return e.Message;
            }



            foreach (graphPanel l in linkedChannels)
            {
                // temp is reused for every position of this channel.
                float[] newSignal = new float[l.dataCache[l.currentDataChace].data.Count];
                float[] temp = new float[windowLeng];

                for (int i = 0; i < newSignal.Length; i++)
                {
                    float val = 0; // default - do not count 0, they can ruin smth
                    // The window is centred on i. Positions where it would cross either end get 0.
                    // With a window of 100, i = 50 copies samples 0..99, and i = 49 gets 0.
                    int start = i - windowLeng / 2;
                    int end = i + windowLeng / 2;

                    if (start < 0 || end >= newSignal.Length)
                    {
                        val = 0;
                    }
                    else
                    {
                        l.dataCache[l.currentDataChace].data.CopyTo(start, temp, 0, temp.Length);
                        // The value is the peak-to-peak span inside the window.
                        val = temp.Max() - temp.Min();
                    }

                    newSignal[i] = val;
                }

                // The label shows the window in seconds to three decimals, and the new level
                // becomes the channel's current one.
                l.dataCache.Add(new dataCacheLevel("Var. range window " + ((float)windowLeng / mainView.sampleFrequency).ToString("0.000"),
                    newSignal.ToList()));
                l.currentDataChace = l.dataCache.Count - 1;
            }

            // Redraws through the form found above.
            formTocheck.rebuiltAndRedrawAll();
            return res;
        }

        /// <summary>
        /// Create global curvature dataset
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_GCURVATURE(string par)
        {
            // Same channel selection as VARRANGE: the first ')' in par must close CHANNEL(.
            mainView formTocheck = (mainView)Application.OpenForms[0];
            string res = "Done";

            // build datachain
            string pl = "*";
            List<graphPanel> linkedChannels = new List<graphPanel>();

            if (par.IndexOf("CHANNEL(") > 0)
            {
                int start = par.IndexOf(")");
                int end = par.IndexOf("CHANNEL(") + "CHANNEL(".Length;
                string st = par.Substring(end, start - end + 1);
                pl = st.Substring(0, st.Length - 1);
                // find channel that are linked
                for (int i = 0; i < formTocheck.gpList.Count; i++)
                {
                    if (respectsFilter(formTocheck.gpList[i].channelName, pl))
                    {
                        linkedChannels.Add(formTocheck.gpList[i]);
                    }
                }
            }

            if (linkedChannels.Count == 0)
            {
                return "No linked channels";
            }

            foreach (graphPanel l in linkedChannels)
            {
                float[] newSignal = new float[l.dataCache[l.currentDataChace].data.Count];
                // Keeps the previous first difference so the second difference needs only one
                // pass.
                float lastD = 0;
                for (int i = 0; i < newSignal.Length; i++)
                {
                    // compute curvature
                    // https://ru.wikipedia.org/wiki/Кривизна
                    float fx = l.dataCache[l.currentDataChace].data[i];
                    //derivations put point further
                    float d1fx = 0;
                    // Differences are per sample, not divided by the time step, so the curvature
                    // is in sample units.
                    float d2fx = 0;
                    // At i = 0 there is no previous sample, so the first difference stays 0.
                    if (i > 0)
                    {
                        // Backward difference: f[i] - f[i-1].
                        d1fx = fx - l.dataCache[l.currentDataChace].data[i-1];
                    }
                    if (i > 1)
                    {
                        // The difference of consecutive first differences equals f[i] - 2f[i-1] +
                        // f[i-2].
                        d2fx = d1fx - lastD;
                    }

                    // Curvature of a graph is f'' / (1 + f'^2)^1.5. Data 0, 1, 3 give d1 = 2 and
                    // d2 = 1 at i = 2, so 1 / 5^1.5 ≈ 0.089.
                    float curvature = (float)(d2fx / Math.Pow(1 + d1fx * d1fx, 1.5));


                    // The first two samples lack a full second difference, so they are forced to
                    // 0.
                    if (i < 2) curvature = 0;

                    // Updated only after use, so the next sample sees this sample's first
                    // difference.
                    lastD = d1fx;
                    newSignal[i] = curvature;
                }             

                // The result becomes the channel's current level.
                l.dataCache.Add(new dataCacheLevel("global_curvature", newSignal.ToList()));
                l.currentDataChace = l.dataCache.Count - 1;
            }

            formTocheck.rebuiltAndRedrawAll();
            return res;
        }

        /// <summary>
        /// Command for computing expression signal integral
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_INTEGRATE(string par)
        {
            mainView formTocheck = (mainView)Application.OpenForms[0];
            string res = "Done";

            // build datachain
            string pl = "*";
            List<graphPanel> linkedChannels = new List<graphPanel>();

            // Here the pattern comes from insideAbbrevs rather than from slicing up to the first
            // ')'.
            if (par.IndexOf("CHANNEL(") > 0)
            {
                if (par.IndexOf("CHANNEL(") > 0)
                {
                    pl = insideAbbrevs(par.Substring(par.IndexOf("CHANNEL(")));
                }
                // find channel that are linked
                for (int i = 0; i < formTocheck.gpList.Count; i++)
                {
                    if (respectsFilter(formTocheck.gpList[i].channelName, pl))
                    {
                        linkedChannels.Add(formTocheck.gpList[i]);
                    }
                }
            }

            if (linkedChannels.Count == 0)
            {
                return "No linked channels";
            }

            foreach (graphPanel l in linkedChannels)
            {
                float[] res_data = new float[l.dataCache[l.currentDataChace].data.Count];

                // This is a plain running sum with no time-step scaling: 1, 2, 3 become 1, 3, 6.
                float sum = 0;

                for (int i = 0; i < res_data.Length; i++)
                {
                    sum +=(l.dataCache[l.currentDataChace].data[i]);
                    res_data[i] = sum;
                }

                // The running sum is added as the "Integration" level and made current.
                l.dataCache.Add(new dataCacheLevel("Integration", res_data.ToList()));
                l.currentDataChace = l.dataCache.Count - 1;
            }

            formTocheck.rebuiltAndRedrawAll();
            return res;
        }

        /// <summary>
        /// Command for generating marks with some step
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_GENMARKS(string par)
        {

            string res = "";
            
            // DELAY must be given. Convert.ToInt16 throws on the empty string left when it is
            // missing, on text that is not a number, and on values beyond Int16.
            string delay = "";

            if (par.IndexOf("DELAY") > 0)
            {
                delay = insideAbbrevs(par.Substring(par.IndexOf("DELAY")));
            }

            int iDelay = Convert.ToInt16(delay);

            // A step of zero or less returns an empty result and adds no marks.
            if (iDelay <= 0)
            {
                return res;
            }

            // Point marks are placed every iDelay samples, from iDelay up to before Count -
            // iDelay. With 1000 samples and a delay of 300, marks land at 300 and 600. They join
            // the shared static list and are tied to the first panel.
            for (int i = iDelay; i < gpList[0].dataCache[0].data.Count-iDelay; i+=iDelay)
            {
                selectionMember sm = new selectionMember(i, i, "GENMARKS", gpList[0]);
                graphPanel.selectionAreas.Add(sm);
            }

            ((mainView)Application.OpenForms[0]).rebuiltAndRedrawAll();
            return res;
        }

        /// <summary>
        /// Command to set marks position using correleation
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_CORRECTPOS(string par)
        {
            // This default pattern applies when no CHANNEL option is given.
            string pl = "V1;V2;V3;V4;V5;V6;!u";
            List<graphPanel> linkedChannels = new List<graphPanel>();

            if (par.IndexOf("CHANNEL") > 0)
                pl = insideAbbrevs(par.Substring(par.IndexOf("CHANNEL")));

            string mr = "";
            if (par.IndexOf("MARKS") > 0)
                mr = insideAbbrevs(par.Substring(par.IndexOf("MARKS")));

            // Number of refinement passes, 6 unless PASS sets it.
            int passes = 6;
            if (par.IndexOf("PASS") > 0)
                passes = Convert.ToInt16(insideAbbrevs(par.Substring(par.IndexOf("PASS"))));

            // Half the search window in milliseconds, 150 unless PARAM sets it; PASS and PARAM are
            // both parsed with Convert.ToInt16.
            int params_ms = 150;
            if (par.IndexOf("PARAM") > 0)
                params_ms = Convert.ToInt16(insideAbbrevs(par.Substring(par.IndexOf("PARAM"))));

            // find channel that are linked
            for (int i = 0; i < gpList.Count; i++)
            {
                if (respectsFilter(gpList[i].channelName, pl))
                    linkedChannels.Add(gpList[i]);
            }

            if (linkedChannels.Count == 0)
            {
                return "Need channels. Canceled.";
            }

            List<selectionMember> selection = new List<selectionMember>();

            // The marks to refine are whatever selectMarkersForm returns for the MARKS filter.
            selectMarkersForm smf = new selectMarkersForm();
            smf.setFilter(mr);
            selection = smf.result;

            if (selection.Count == 0)
                return "Need marks. Canceled";

            // Milliseconds become samples: 150 ms at 500 Hz gives 75, so each region spans 150
            // samples.
            int widthOfWindow_ms = (int)(0.001 * params_ms * mainView.sampleFrequency);

            // Each pass re-centres on the previous pass's result, so a mark can move step by step
            // towards the activity.
            for (int i = 0; i < passes; i++)
            {
                foreach (selectionMember sm in selection)
                {
                    // Only point marks, where left equals right, are moved; range selections are
                    // skipped.
                    if(sm.leftIndex != sm.rightIndex)
                    {
                        continue;
                    }

                    int regionStart = sm.leftIndex - widthOfWindow_ms;
                    int regionEnd = sm.leftIndex + widthOfWindow_ms;
                    int regionLength = regionEnd - regionStart;
                    // Regions that cross either end, measured on the first linked channel's level
                    // 0, leave the mark unchanged.
                    if (regionStart >= 0 && regionEnd < linkedChannels[0].dataCache[0].data.Count)
                    {
                        float[] centers = new float[linkedChannels.Count];
                        float[] maxes = new float[centers.Length];
                        // Channels run in parallel. Each writes only its own slot c, so the result
                        // arrays need no locking.
                        Parallel.For(0, centers.Length, (c) =>
                        {

                            // In each channel's current level, the region is turned into an
                            // absolute derivative. Its centre of mass, relative to regionStart,
                            // and a max value are recorded.
                            float[] temp = new float[regionLength];

                            linkedChannels[c].dataCache[linkedChannels[c].currentDataChace].data.CopyTo(regionStart, temp, 0, regionLength);
                            temp = derivate(temp);
                            temp = absBlock(temp);
                            float maxValue;
                            centers[c] = returnCenterOfMass(temp, out maxValue);
                            maxes[c] = maxValue;
                        });

                        // get center of all channels
                        int newCenter = (int)centers.Average() + regionStart;
                        // Validity is the sum of the per-channel max values from
                        // returnCenterOfMass.
                        sm.validity = maxes.Sum();
                        sm.leftIndex = newCenter;
                        sm.rightIndex = newCenter;

                    }


                }
            }

            ((mainView)Application.OpenForms[0]).rebuiltAndRedrawAll();
            return "Done";
        }

        /// <summary>
        /// Erase marks in range (select them)
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_ERASEMARKS(string par)
        {
            // The result is an empty string whether or not anything was removed.
            string res = "";

            string mr = "";
            if (par.IndexOf("MARKS") > 0)
                mr = insideAbbrevs(par.Substring(par.IndexOf("MARKS")));

            // Each mark the filter returns is removed from the shared list. List.Remove matches by
            // Equals and does nothing for an item it does not find.
            selectMarkersForm smf = new selectMarkersForm();
            smf.setFilter(mr);
            foreach (selectionMember sm in smf.result)
            {
                graphPanel.selectionAreas.Remove(sm);
            }


            ((mainView)Application.OpenForms[0]).rebuiltAndRedrawAll();
            return res;
        }

        /// <summary>
        /// Command to set variable
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_SETVAR(string par)
        {
            string res = "";

            string name = "";
            // The name ends at the first ')' in par, so NAME(...) must close before any other
            // bracket. "SETVAR NAME(@X) VALUE(5)" gives "@X".
            if (par.IndexOf("NAME(") > 0)
            {
                int start = par.IndexOf(")");
                int end = par.IndexOf("NAME(") + "NAME(".Length;
                name = par.Substring(end, start - end);
            }

            string value = "";

            if (par.IndexOf("VALUE(") > 0)
            {
                // The search restarts at VALUE(, so its own ')' is found even when NAME comes
                // first; the example above gives "5".
                string temp = par.Substring(par.IndexOf("VALUE("));
                int start = temp.IndexOf(")");
                int end = temp.IndexOf("VALUE(") + "VALUE(".Length;
                value = temp.Substring(end, start - end);
            }

            // An empty name or value sets nothing.
            if (name.Length < 1 || value.Length < 1)
            {
                return "Variable was not set";
            }

            // The value is stored as the text it was written in, not converted to a number.
            globalVariables.setVar(name, value);

            return "Done";
        }

        /// <summary>
        /// Command to set datacache
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_SETCACHE(string par)
        {
            mainView formTocheck = (mainView)Application.OpenForms[0];
            string res = "Done";

            // build datachain
            string pl = "*";
            List<graphPanel> linkedChannels = new List<graphPanel>();
            int datacacheNum = -1;

            // Channel selection as in VARRANGE: the first ')' in par must close CHANNEL(.
            if (par.IndexOf("CHANNEL(") > 0)
            {
                int start = par.IndexOf(")");
                int end = par.IndexOf("CHANNEL(") + "CHANNEL(".Length;
                string st = par.Substring(end, start - end + 1);
                pl = st.Substring(0, st.Length - 1);
                // find channel that are linked
                for (int i = 0; i < formTocheck.gpList.Count; i++)
                {
                    if (respectsFilter(formTocheck.gpList[i].channelName, pl))
                    {
                        linkedChannels.Add(formTocheck.gpList[i]);
                    }
                }
            }

            if (linkedChannels.Count == 0)
            {
                return "No linked channels";
            }

            // PARAMS(n) names the cache level to make current. It is parsed as Int16, and its ')'
            // is searched after PARAMS(.
            if (par.IndexOf("PARAMS(") > 0)
            {
                int i = par.IndexOf("PARAMS(") + "PARAMS(".Length;
                string pars = par.Substring(i);
                int end = pars.IndexOf(")");
                datacacheNum = Convert.ToInt16(pars.Substring(0, end));
            }

            // With no PARAMS, the index stays -1 and nothing changes.
            if (datacacheNum < 0)
            {
                return "Nothing to change";
            }

            // Channels switch one at a time. If one lacks that level, the command returns at once,
            // leaving earlier channels switched and the view not redrawn.
            for (int i = 0; i < linkedChannels.Count; i++)
            {
                if (datacacheNum < linkedChannels[i].dataCache.Count)
                {
                    linkedChannels[i].currentDataChace = datacacheNum;
                }
                else
                {
                    return "Wrong number of datacache";
                }
            }

            formTocheck.rebuiltAndRedrawAll();
            return res;
        }

        /// <summary>
        /// Loads the .txt file with the same folder and base name as the open file: data\rec1.dat
        /// leads to data\rec1.txt. par is not read.
        /// </summary>
        public string COMMAND_OPEN_ASOC_TXT_ANOT(string par)
        {
            string fileDir = Path.Combine(Path.GetDirectoryName(mainView.currentFile),
                           Path.GetFileNameWithoutExtension(mainView.currentFile) + ".txt");

            importFileSel(fileDir);

            return "Done";
        }

        /// <summary>
        /// Imports the .xml file that sits beside the open file and shares its base name.
        /// </summary>
        public string COMMAND_OPEN_ASOC_XML_ANOT(string par)
        {
            importUHFXML(Path.Combine(Path.GetDirectoryName(mainView.currentFile), Path.GetFileNameWithoutExtension(mainView.currentFile) + ".xml"));
            return "Done";
        }

        /// <summary>
        /// Same .xml path as the command above, with importUHFXML's extra flag set to true.
        /// </summary>
        public string COMMAND_OPEN_XML_ANOT_WEPR(string par)
        {
            importUHFXML(Path.Combine(Path.GetDirectoryName(mainView.currentFile), Path.GetFileNameWithoutExtension(mainView.currentFile) + ".xml"), true);
            return "Done";
        }

        /// <summary>
        /// Вырезает все данные графиков до и после меток для "каталогизирования"
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public string COMMAND_TRIM(string par)
        {
            // The default range is the current selection bounds held statically on graphPanel.
            long st = graphPanel.leftI;
            long end = graphPanel.rightI;
            bool trimInside = true;

            if (st == end)
            {
                return "Cannot trim - segment length = 0";
            }

            string commandOptions = "";
            // Substring(5) skips the five characters of "TRIM ". INSIDE(a;b) loses its first seven
            // characters and the last one, and OUTSIDE(a;b) its first eight and the last one.
            // "TRIM INSIDE(100;500)" gives st 100 and end 500.
            if (par.Length > 4)
            {
                commandOptions = par.Substring(5);
                if (commandOptions.Contains("INSIDE") && commandOptions.Contains(")") && commandOptions.Contains(";"))
                {
                    commandOptions = commandOptions.Substring(7, commandOptions.Length - 8);
                    string[] pars = commandOptions.Split(';');
                    st = Convert.ToInt64(pars[0]);
                    end = Convert.ToInt64(pars[1]);
                }
                if (commandOptions.Contains("OUTSIDE") && commandOptions.Contains(")") && commandOptions.Contains(";"))
                {
                    commandOptions = commandOptions.Substring(8, commandOptions.Length - 9);
                    string[] pars = commandOptions.Split(';');
                    st = Convert.ToInt64(pars[0]);
                    end = Convert.ToInt64(pars[1]);
                    trimInside = false;
                }
            }

            for (int i = 0; i < gpList.Count; i++)
            {
                for (int j = 0; j < gpList[i].dataCache.Count; j++)
                {
                    // Inside mode keeps [st, end). The tail is removed first so st still points at
                    // the right sample. With 1000 samples and 100..500, samples 500..999 go, then
                    // 0..99, leaving 400.
                    if (trimInside)
                    {
                        gpList[i].dataCache[j].data.RemoveRange(
                            (int)end, gpList[i].dataCache[j].data.Count - (int)end);
                        gpList[i].dataCache[j].data.RemoveRange(0, (int)st);
                    }
                    else gpList[i].dataCache[j].data.RemoveRange((int)st, (int)(end - st));
                }
            }

            // In inside mode, every mark shifts left by st. In outside mode, marks at or after end
            // shift left by the removed length. Marks that reach into the cut get leftIndex -1,
            // and marks wholly before st stay put.
            for (int i = 0; i < graphPanel.selectionAreas.Count; i++)
            {
                if (trimInside)
                {
                    graphPanel.selectionAreas[i].leftIndex -= (int)st;
                    graphPanel.selectionAreas[i].rightIndex -= (int)st;
                }
                else if (graphPanel.selectionAreas[i].leftIndex >= end)
                {
                    graphPanel.selectionAreas[i].leftIndex -= (int)(end - st);
                    graphPanel.selectionAreas[i].rightIndex -= (int)(end - st);
                }
                else if (graphPanel.selectionAreas[i].rightIndex >= st) graphPanel.selectionAreas[i].leftIndex = -1; //in the cut window
            }
            // remove marks out of range
            for (int i = graphPanel.selectionAreas.Count - 1; i >= 0; i--)
            {
                if (graphPanel.selectionAreas[i].leftIndex < 0
                || graphPanel.selectionAreas[i].rightIndex >= gpList[0].dataCache[0].data.Count)
                {
                    graphPanel.selectionAreas.RemoveAt(i);
                }
            }


            rebuiltAndRedrawAll();

            return "Trimmed from " + st + " to " + end;
        }

        /// <summary>
        /// Add variabla log to file
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public static string COMMAND_LOG_VARS(string par)
        {
            // Any exception is logged and reported as "Logging failed".
            try
            {
                string[] pars = par.Substring("LOG_VARS ".Length).Split(';');

                // At least one variable name must follow the file name.
                if (pars.Length <= 1)
                {
                    return "Failed - no data do log";
                }

                string fileName = pars[0];

                // Every variable whose name appears in the file name is replaced by its value, in
                // list order. A name contained in a longer one, such as @N inside @N2, is replaced
                // wherever it occurs, including inside the longer name.
                if (fileName.IndexOf("@") >= 0)
                {
                    for (int i = 0; i < globalVariables.variablesList.Count; i++)
                    {
                        if (fileName.IndexOf(globalVariables.variablesList[i].name) != -1)
                        {
                            fileName = fileName.Replace(globalVariables.variablesList[i].name,
                                globalVariables.variablesList[i].value.ToString());
                        }
                    }
                }

                // The header is written only when the file is new, so later calls just append
                // rows.
                bool addHeader = !File.Exists(fileName);


                using (StreamWriter sw = File.AppendText(fileName))
                {
                    char delim = '\t';

                    if (addHeader)
                    {
                        // The header starts with '%' and each name is followed by a tab.
                        string hdr = "%";
                        for (int i = 1; i < pars.Length; i++)
                        {
                            hdr += pars[i] + delim;
                        }
                        sw.WriteLine(hdr);
                    }

                    string data = "";
                    for (int i = 1; i < pars.Length; i++)
                    {
                        // A variable that getVar returns as null is written as "N/A"; each row
                        // ends with a tab.
                        object val = globalVariables.getVar(pars[i]);
                        string sVal = "N/A";
                        if (val != null)
                        {
                            sVal = val.ToString();
                        }
                        data += sVal + delim;
                    }
                    sw.WriteLine(data);

                }

                // The file's existence is checked again after writing before "Done" is returned.
                if (!File.Exists(fileName))
                {
                    return "Writing failed";
                }

                return "Done";
            }
            catch (Exception e)
            {
                log(e, "While logging batch", null);
                return "Logging failed";
            }
        }

        /// <summary>
        /// Command that sets frequency
        /// </summary>
        /// <param name="freq"></param>
        /// <returns></returns>
        public string COMMAND_SET_FREQUENCY(string freq)
        {
            mainView formTocheck = (mainView)Application.OpenForms[0];

            // Text after "SET_FREQUENCY " is parsed with the current culture. If parsing fails,
            // the frequency stays as it was and the command still returns "Done".
            string freqS = freq.Substring("SET_FREQUENCY ".Length);
            float fVal = float.NaN;
            if (float.TryParse(freqS, out fVal))
            {
                mainView.sampleFrequency = fVal;
                // The time step derives from sampleFrequency, so it is recomputed before the
                // redraw.
                formTocheck.computeTimeStep();
                rebuiltAndRedrawAll();
            }

            return "Done";
        }

        public string COMMAND_RENAME_CHANNELS(string chans)
        {
            // Names separated by ';' or '|' go to the panels in order. Extra panels keep their
            // names. Extra names make gpList[i] throw after earlier panels are renamed, and the
            // message is returned without a refresh.
            string[] names = chans.Substring("RENAME_CHANNELS ".Length).Split(';', '|');

            try
            {
                for (int i = 0; i < names.Length; i++)
                {
                    gpList[i].channelName = names[i];
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
            
            
            // The channel list is refreshed before the redraw so both show the new names.
            safe_refresh_channel_list();
            rebuiltAndRedrawAll();
            return "done";
        }

        /// <summary>
        /// Command to load file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public string COMMAND_LOAD(string file)
        {
            mainView thisf = (mainView)Application.OpenForms[0];

            try
            {
                // Cleared first so only an exception from this load can be rethrown below.
                lastLoadingException = null;

                string lfile = file.Substring("LOAD ".Length);

                ProgressForm pf = new ProgressForm();
                pf.Show();

                // The progress form is shown while the load runs and closed afterwards.
                thisf.loadFileAsync(lfile, false, false);

                pf.Close();

                thisf.safe_repaintAll();

                // A loading exception recorded by the time the call returns is rethrown, so the
                // script gets "Failed:" and the message.
                if (lastLoadingException != null)
                {
                    throw lastLoadingException;
                }
            }
            catch (Exception e)
            {
                return "Failed:" + e.Message;
            }

            return "Done.";
        }

        /// <summary>
        /// Command to save file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public string COMMAND_SAVE(string file)
        {
            mainView thisf = (mainView)Application.OpenForms[0];

            try
            {
                string lfile = file.Substring("SAVE ".Length);

                // Variable names in the path are replaced by their values, as in LOG_VARS.
                if (lfile.IndexOf("@") >= 0)
                {
                    for (int i = 0; i < globalVariables.variablesList.Count; i++)
                    {
                        if (lfile.IndexOf(globalVariables.variablesList[i].name) != -1)
                        {
                            lfile = lfile.Replace(globalVariables.variablesList[i].name,
                                globalVariables.variablesList[i].value.ToString());
                        }
                    }
                }

                thisf.saveToFile(lfile);
            }
            catch (Exception e)
            {
                // The exception is logged and its message returned with "Failed:".
                log(e, "Save command", this);
                return "Failed:" + e.Message;
            }

            return "Done.";
        }

        /// <summary>
        /// Clone active data
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public string COMMAND_CLONE_ACTDATA(string command)
        {
            mainView thisf = (mainView)Application.OpenForms[0];

            // Everything after the first space is the channel name. With no space, IndexOf returns
            // -1, so the whole command text is used.
            string pars = command.Substring(command.IndexOf(' ') + 1);
            graphPanel srcPanel = thisf.getGPbyName(pars);
            cloneChannel(srcPanel);

            return "Done";
        }

        /// <summary>
        /// Command to export marks & file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string COMMAND_EXPORTM(string file)
        {
            // Works through the first open form, which must be a mainView.
            mainView thisf = (mainView)Application.OpenForms[0];

            string nameWODir = file.Substring("EXPORTM ".Length);
            string targetDir; // directory
            string dirMask = "";
            bool overWriteFiles = false;

            // OVERWRITE is cut out of the text so it does not become part of a name or path.
            int ow = nameWODir.IndexOf("OVERWRITE");
            string prefix = "";

            if (ow > -1)
            {
                overWriteFiles = true;
                nameWODir = nameWODir.Remove(ow, "OVERWRITE".Length);
            }

            // DIR(...) ends at the first ')' in the text and becomes the target directory.
            if (nameWODir.IndexOf("DIR(") > -1)
            {
                int par = nameWODir.IndexOf("DIR(") + 4;
                int end = nameWODir.IndexOf(")");

                dirMask = nameWODir.Substring(par, end - par);
            }

            // PREFIX(...) is put in front of the file name. When it is present, the base name
            // comes from currentFile instead of the command text.
            if (nameWODir.IndexOf("PREFIX(") > -1)
            {
                int par = nameWODir.IndexOf("PREFIX(") + 7;
                string pref = nameWODir.Substring(par);
                int end = pref.IndexOf(")");

                prefix = pref.Substring(0, end);

                nameWODir = currentFile;
            }

            // If the path cannot be resolved, for example because of invalid characters,
            // currentFile is used for both name and directory.
            try
            {
                if (dirMask.Length > 0)
                {
                    targetDir = dirMask;
                }
                else
                {
                    targetDir = Path.GetFullPath(nameWODir); // get dir of input file
                }
            }
            catch
            {
                nameWODir = currentFile;
                targetDir = Path.GetFullPath(currentFile);
            }

            if (nameWODir == "")
            {
                return "Failed";
            }

            // Without DIR, the .sel file goes next to the resolved path: "out\rec.dat" leads to
            // out\rec.sel.
            targetDir = Path.GetDirectoryName(targetDir);

            string fileNameWO = Path.GetFileNameWithoutExtension(nameWODir);
            fileNameWO = prefix + fileNameWO;
            string nName = Path.Combine(targetDir, fileNameWO + ".sel");

            // With DIR, the first name is replaced by prefix + the open file's base name inside
            // that directory.
            if (dirMask.Length > 0)
            {
                fileNameWO = prefix + Path.GetFileNameWithoutExtension(mainView.currentFile);
                targetDir = dirMask;

                nName = Path.Combine(targetDir, fileNameWO + ".sel");
            }

            // Without OVERWRITE, the first free name is taken: if rec.sel and rec_1.sel exist,
            // rec_2.sel is used.
            int counter = 1;

            if (!overWriteFiles)
            {
                while (File.Exists(nName))
                {
                    nName = Path.Combine(targetDir, fileNameWO + "_" + counter.ToString() + ".sel");
                    counter++;
                }
            }

            string res = "";

            try
            {
                // On success, the text from exportFileSel is appended after the chosen file name.
                res = thisf.exportFileSel(nName, true);
            }
            catch
            {
                return "Failed:" + res;
            }

            return "Done (" + nName + ") " + res;
        }

        /// <summary>
        /// Draw point on "Graphics" object
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="pt"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="size"></param>
        /// <param name="border"></param>
        /// <param name="fill"></param>
        public static void drawPointToGraphics(Graphics gr, pointType pt, float x, float y, float size, Pen border, Brush fill)
        {
            // The shape fills a size × size box centred on (x, y). For size 10 at (50, 50), the
            // box runs from 45 to 55.
            float hs = size / 2f;
            float st_x = x - hs;
            float fn_x = x + hs;
            float st_y = y - hs;
            float fn_y = y + hs;

            // The star's diagonals reach only 0.7 of the half size: 46.5 to 53.5 in the example
            // above.
            float int_st_x = x - 0.7f * hs;
            float int_fn_x = x + 0.7f * hs;
            float int_st_y = y - 0.7f * hs;
            float int_fn_y = y + 0.7f * hs;

            if (pt == pointType.ptFaces) pt = pointType.circle; else if (pt == pointType.ptAster) pt = pointType.star; //percentile marks of box plots
            // Types with no case here draw nothing.
            switch (pt)
            {
                case pointType.cross:
                    {
                        // The cross has no fill and is drawn only when a border pen is given.
                        if (border != null)
                        {
                            gr.DrawLine(border, st_x, y, fn_x, y);
                            gr.DrawLine(border, x, st_y, x, fn_y);
                        }
                    }
                    break;
                case pointType.star:
                    {
                        // The star is the cross plus both inner diagonals.
                        if (border != null)
                        {
                            gr.DrawLine(border, st_x, y, fn_x, y);
                            gr.DrawLine(border, x, st_y, x, fn_y);
                            gr.DrawLine(border, int_st_x, int_st_y, int_fn_x, int_fn_y);
                            gr.DrawLine(border, int_fn_x, int_st_y, int_st_x, int_fn_y);
                        }
                    }
                    break;
                case pointType.triangle:
                    {
                        // The apex is at the top because GDI+ y grows downward. The fourth point
                        // repeats the first so DrawLines closes the outline.
                        PointF[] t_a = new PointF[] { new PointF(st_x, fn_y), new PointF(x, st_y),
                                        new PointF(fn_x, fn_y), new PointF(st_x, fn_y) };
                        if (border != null)
                        {

                            gr.DrawLines(border, t_a);
                        }
                        if (fill != null)
                        {
                            // The fill is drawn after the border and can cover its inner half.
                            gr.FillPolygon(fill, t_a);
                        }
                    }
                    break;
                case pointType.triangle_down:
                    {
                        // Apex at the bottom: two top corners, then the lower middle, then back to
                        // the start.
                        PointF[] t_a = new PointF[] { new PointF(st_x, st_y), new PointF(fn_x, st_y),
                                        new PointF(x, fn_y), new PointF(st_x, st_y) };
                        if (border != null)
                        {

                            gr.DrawLines(border, t_a);
                        }
                        if (fill != null)
                        {
                            gr.FillPolygon(fill, t_a);
                        }
                    }
                    break;
                case pointType.square:
                    {
                        // Square and circle fill first and draw the border last, so the outline
                        // stays on top.
                        if (fill != null)
                        {
                            gr.FillRectangle(fill, st_x, st_y, size, size);
                        }
                        if (border != null)
                        {
                            gr.DrawRectangle(border, st_x, st_y, size, size);
                        }
                    }
                    break;
                case pointType.circle:
                    {
                        if (fill != null)
                        {
                            gr.FillEllipse(fill, st_x, st_y, size, size);
                        }
                        if (border != null)
                        {
                            gr.DrawEllipse(border, st_x, st_y, size, size);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Get color from built-in ones. If stack is maxed - return the last one
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Color getBuiltIntColor(int index)
        {
            // Indexes past the end are clamped to the last colour; a negative index still throws.
            if (index >= builtInColors.Length)
            {
                index = builtInColors.Length - 1;
            }

            return builtInColors[index];
        }

        /// <summary>
        /// Compute scale and base for mixmax
        /// </summary>
        /// <param name="minVal"></param>
        /// <param name="maxVal"></param>
        /// <returns></returns>
        public static PointF computeScaleandBaseFromMinMax(float minVal,float maxVal, int contHeight)
        {
            // compute gain for oscilloscopes (y-scale)
            float delta = minVal - maxVal;
            // Since delta is min - max, the scale is negative. With value * scale + base, maxVal
            // maps to 0 and minVal to contHeight: min 0, max 10, height 100 give scale -10 and
            // base 100.
            float scale = 0, baseIndex = 0;
            // A zero range uses scale 1 instead of dividing by zero, which makes the base -maxVal.
            if (delta != 0) 
                scale = contHeight / delta;
            else scale = 1;

            baseIndex = -maxVal * scale; // this is base

            return new PointF(scale, baseIndex);
        }

        /// <summary>
        /// Compute RR intervals from marks
        /// </summary>
        /// <param name="marks"></param>
        /// <returns></returns>
        public float[] getRRfromMarks(List<selectionMember> marks)
        {
            // Any exception, such as a null list, is logged and gives null.
            try
            {
                // Fewer than two marks give no intervals and return null.
                int length = marks.Count - 1;
                if (length <= 0)
                {
                    return null;
                }

                float[] res = new float[length];
                // Each interval is the gap between successive left indexes in seconds: marks at
                // 100 and 600 at 500 Hz give 1.0. Marks not in ascending order give negative
                // values.
                for (int i = 0; i < marks.Count - 1; i++)
                {
                    float ln = marks[i + 1].leftIndex-marks[i].leftIndex;
                    res[i] = ln / sampleFrequency;
                }

                return res;
            }
            catch (Exception e)
            {
                log(e, "getRRfromMarks method", this);
                return null;
            }
        }

        /// <summary>
        /// Make value to 1-2-5 form
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public float makeNice125(float input)
        {
            string rule = "E0";
            // The "E0" format keeps one rounded significant digit, so 96 becomes 1E+002 before the
            // mapping below.
            string s_input = input.ToString(rule); // 500 --> 5E2

            string[] parts = s_input.Split('E');
            // Digits 1, 2 and 5 are kept. 0 becomes 1, 3 becomes 2, and 4 or 6..9 become 5: 7
            // gives 5, and 0.03 gives 0.02.
            parts[0] = parts[0].Replace("0", "1");
            parts[0] = parts[0].Replace("3", "2");
            parts[0] = parts[0].Replace("4", "5");
            parts[0] = parts[0].Replace("6", "5");
            parts[0] = parts[0].Replace("7", "5");
            parts[0] = parts[0].Replace("8", "5");
            parts[0] = parts[0].Replace("9", "5");

            // The mantissa and exponent are joined back together and parsed as a float.
            return Convert.ToSingle(parts[0] + "E" + parts[1]);
        }

        /// <summary>
        /// Make value to nice round up with 1 significane. 510 -> 600, 45 -> 50 etc
        /// </summary>
        /// <param name="input"></param>
        /// <param name="up"></param>
        /// <returns></returns>
        public float makeNiceNumber(float input, bool up)
        {
            string rule = "E1";
            // The "E1" format rounds to two significant digits, and f_input is that rounded value,
            // not the raw input.
            string s_input = input.ToString(rule); // 500 --> 5E2
            float f_input = Convert.ToSingle(s_input); //  my original value

            int EPos = s_input.IndexOf("E");
            // The offset is built from the exponent part of the formatted input, so its size
            // follows the input's magnitude.
            string s_delta = "0" + wdp + "1" + s_input.Substring(EPos);   // 0.1E1
            if (!up)
            {
                s_delta = "-" + s_delta;
            }
            // A negative offset is used when rounding down.
            float delta = Convert.ToSingle(s_delta); //0.1
            delta = f_input + delta;
            // The sum is rounded to two significant digits again before it is returned.
            delta = Convert.ToSingle(delta.ToString(rule));
            return delta;
        }


        /// <summary>
        /// Set "I/O busy" flag
        /// </summary>
        /// <param name="worker"></param>
        public void setIObusy(object worker)
        {
            // Any non-null worker marks I/O as busy and restarts the stopwatch. A boxed bool false
            // clears the worker and leaves the stopwatch alone. A boxed true stays stored as the
            // worker.
            currentIOworker = worker;
            bool reset = worker != null;
            if (worker is bool)
            {
                bool resetFlag = (bool)worker;
                if (!resetFlag)
                {
                    currentIOworker = null;
                }
                reset = resetFlag;
            }

            if (reset)
            {
                currentIOstopwatch.Restart();
            }
        }

        /// <summary>
        /// Delegate for progress showing functions (despite of "general" word)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="mess"></param>
        public void setGeneralProgress(Int32 value, string mess)
        {
            // The message is saved on the calling thread before marshalling, and saved again when
            // the call re-enters on the UI thread.
            footerMessage = mess; // save so

            try
            {
                // Off the UI thread, the same method is called synchronously on the status strip's
                // thread.
                if (stStr.InvokeRequired)
                {
                    stStr.Invoke(new simpleIntStringDelegate(setGeneralProgress), value, mess);
                }
                else
                {
                    // Values outside 0..100 do not touch the bar. A negative value hides it, while
                    // values above 100 leave it visible with its old value.
                    if (value >= 0 && value <= 100)
                    {
                        tsPB.Value = value;
                    }
                    if (mess != null)
                    {
                        tsINFO.Text = mess;
                    }

                    tsPB.Visible = value >= 0;
                    // A null message hides the info label but keeps its previous text.
                    tsINFO.Visible = mess != null;
                    stStr.Refresh();
                }
            }
            catch (Exception) { }
        }
    }
}
