/*
 * Maps the XML files of an EGI MFF folder onto classes that XmlSerializer can read. Each root
 * class pairs an element name with its namespace and inherits a static loader from mffXml<T>. Only
 * fileInfo and eventTrack declare members, so the other roots deserialize to empty objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

// The XML files of an EGI MFF folder, read with XmlSerializer: root names and namespaces of the MFF files,
// members only where egiLoader.cs reads them (other elements are skipped).
namespace egiXsdAutogen
{
    public class mffXml<T>
    {
        /// <summary>
        /// Deserializes the whole file as T. T's XmlRoot name and namespace must match the file's
        /// root element, or Deserialize throws InvalidOperationException; the using block closes
        /// the stream either way.
        /// </summary>
        public static T LoadFromFile(string fileName)
        {
            using (FileStream fs = File.OpenRead(fileName))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }
    }

    [XmlRoot("fileInfo", Namespace = "http://www.egi.com/info_mff")]
    public class fileInfo : mffXml<fileInfo>
    {
        public DateTime recordTime;
    }

    [XmlRoot("historyEntries", Namespace = "http://www.egi.com/history_mff")]
    public class historyEntries : mffXml<historyEntries> { }

    [XmlRoot("patient", Namespace = "http://www.egi.com/subject_mff")]
    public class patient : mffXml<patient> { }

    [XmlRoot("sensorLayout", Namespace = "http://www.egi.com/sensorLayout_mff")]
    public class SensorLayout : mffXml<SensorLayout> { }

    [XmlRoot("categories", Namespace = "http://www.egi.com/categories_mff")]
    public class categories : mffXml<categories> { }

    [XmlRoot("epochs", Namespace = "http://www.egi.com/epochs_mff")]
    public class epochs : mffXml<epochs> { }

    [XmlRoot("dataInfo", Namespace = "http://www.egi.com/info_n_mff")]
    public class dataInfo : mffXml<dataInfo> { }

    [XmlRoot("eventTrack", Namespace = "http://www.egi.com/event_mff")]
    public class eventTrack : mffXml<eventTrack>
    {
        /// <summary>
        /// XmlElement("event") puts every &lt;event&gt; directly under the root into this list,
        /// with no wrapping element. The initializer leaves the list empty rather than null when
        /// the file has no events.
        /// </summary>
        [XmlElement("event")]
        public List<Event> @event = new List<Event>();
    }

    /// <summary>
    /// Child elements of each event are matched to these fields by name; a missing child leaves the
    /// default, null for strings and 0 for duration.
    /// </summary>
    public class Event
    {
        public DateTime beginTime;
        public long duration;
        public string code;
        public string label;
        public string description;
    }
}
