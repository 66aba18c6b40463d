/*
 * Holds one selected index range on a channel, with its info text, group and validity, and can be
 * copied.
 */
namespace signalViewer
{
    using System;

    public class selectionMember : ICloneable
    {
        public string info { get; set; }

        public string channelName { get; set; }

        public int leftIndex { get; set; }

        public graphPanel linkedChannel;

        public int rightIndex { get; set; }

        public float validity { get; set; }

        public string group { get; set; }

        public selectionMember(int left, int right, string inf, graphPanel gp)
        {
            this.leftIndex = left;
            this.rightIndex = right;
            if (gp != null)
            {
                this.linkedChannel = gp;
            }
            // With a null panel, the name stays empty and linkedChannel stays null; otherwise the
            // name is read once here and not kept in step.
            this.channelName = "";
            if (gp != null)
            {
                this.channelName = gp.channelName;
            }
            this.info = inf;
            // New members start in group "0" with validity 0.
            this.group = "0";
        }

        public object Clone()
        {
            // Shallow copy, so the clone shares the same linkedChannel panel.
            return base.MemberwiseClone();
        }
    }
}
