/*
 * Saves and restores the size and position of a recurrence form and its controls as an XML list of
 * name, location and size entries. Serialize collects the form, its direct children and the
 * children of the group named "grpAptControl". Deserialize matches entries by name, resizing the
 * form itself or placing any nested control, and multiplies each stored value by the scale factor
 * given at construction. GetDefaultLayout returns XML text embedded in the assembly, which can be
 * passed to Deserialize.
 */
using CYMENEX.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CYMENEX.XtraScheduler.UI.Internal
{
    class SimpleSchedulerRecurrenceFormLayoutSerializer
    {
        public static string GetDefaultLayout()
        {
            using (var strem = typeof(SimpleSchedulerRecurrenceFormLayoutSerializer).Assembly.GetManifestResourceStream("CYMENEX.XtraScheduler.Forms.Helpers.AppointmentRecurrenceFormDefaultLayout.xml"))
            {
                using (var sr = new StreamReader(strem))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Multipliers applied to stored widths and heights in Deserialize; Serialize writes
        /// current values as they are.
        /// </summary>
        SizeF scaleFactor;

        public SimpleSchedulerRecurrenceFormLayoutSerializer(LegacyAppointmentRecurrenceForm form, SizeF scaleFactor)
        {
            CYMENEX.Utils.Guard.ArgumentNotNull(form, "form");
            this.scaleFactor = scaleFactor;
            this.Form = form;
        }

        public LegacyAppointmentRecurrenceForm Form { get; private set; }

        public void Deserialize(string text)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
            {
                var items = CYMENEX.Utils.SafeXml.Deserialize<List<RecurrenceFormLayoutItem>>(stream, null);
                // A null result from the XML reader leaves the form untouched.
                if (items == null)
                    return;
                foreach (var item in items)
                {
                    // An entry whose name equals the form's name sets only the form size; its
                    // stored location is not used.
                    if (this.Form.Name == item.Name)
                    {
                        this.Form.Size = this.ScaleSize(item.Size);
                        continue;
                    }
                    // The search recurses into nested controls, so the first match anywhere in the
                    // tree is used; entries naming no control are skipped.
                    var control = this.Form.Controls.Find(item.Name, true).FirstOrDefault();
                    if (control != null)
                    {
                        control.Location = this.ScaleLocation(item.Location);
                        control.Size = this.ScaleSize(item.Size);
                    }
                }
            }
        }
        Size ScaleSize(Size size)
        {
            // The cast truncates toward zero: width 101 with factor 1.5 gives 151.5, stored as
            // 151.
            return new Size((int)(size.Width * scaleFactor.Width), (int)(size.Height * scaleFactor.Height));
        }
        Point ScaleLocation(Point location)
        {
            return new Point((int)(location.X * scaleFactor.Width), (int)(location.Y * scaleFactor.Height));
        }

        public string Serialize()
        {
            var collection = new List<Control>();
            collection.Add(this.Form);
            foreach (var item in this.Form.Controls)
            {
                collection.Add((Control)item);
            }

            // Only this group's children are added beyond the form's direct children, so controls
            // inside other containers are not saved.
            var grpAptControl = this.Form.Controls.Find("grpAptControl", false).FirstOrDefault();
            if (grpAptControl != null)
            {
                foreach (var item in grpAptControl.Controls)
                {
                    collection.Add((Control)item);
                }
            }
            var items = collection
                .Select(item => new RecurrenceFormLayoutItem(item.Name, item.Location, item.Size))
                .ToList();
            using (Stream
                stream = new MemoryStream())
            {
                CYMENEX.Utils.SafeXml.Serialize<List<RecurrenceFormLayoutItem>>(stream, items, null);
                stream.Flush();
                // Rewinds the stream so the reader starts at the beginning of the XML just
                // written.
                stream.Seek(0, SeekOrigin.Begin);
                using (var sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }

    [Serializable]
    public class RecurrenceFormLayoutItem
    {
        /// <summary>
        /// Gets the forms are disabled timezone layout.
        /// </summary>
        /// <value>
        /// The forms are disabled timezone layout.
        /// </value>
        public static bool DisableTimeZoneLayout { get; set; }


        /// <summary>
        /// The public parameterless constructor lets a deserializer create an entry first and then
        /// fill Name, Location and Size.
        /// </summary>
        public RecurrenceFormLayoutItem() { }
        public RecurrenceFormLayoutItem(string name, Point location, Size size)
        {
            this.Name = name;
            this.Location = location;
            this.Size = size;
        }
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
    }

}
