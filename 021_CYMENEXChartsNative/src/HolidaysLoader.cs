/*
 * Reads a holiday collection from a file, first parsing its text as XML and falling back to the
 * Outlook holidays loader. Failures are reported as ArgumentException, built from caller-supplied
 * format strings with the file name as {0}.
 */
using System;
using System.IO;
using CYMENEX.Schedule;
using CYMENEX.Schedule.Serializing;

namespace CYMENEX.Charts.Native {
    public static class HolidaysLoader {
        private static HolidayBaseCollection LoadHolidaysFromXml(string xml) {
            try {
                return HolidayCollectionXmlPersistenceHelper.ObjectFromXml(xml);
            } catch {
                return null;
            }
        }

        private static HolidayBaseCollection LoadHolidaysFromOutlook(string fileName) {
            try {
                return new OutlookHolidaysLoader().FromFile(fileName);
            } catch {
                return null;
            }
        }

        public static HolidayBaseCollection LoadHolidaysCollection(string fileName, string msgFileNotFound, string msgCantImportHolidays) {
            if (!File.Exists(fileName))
                throw new ArgumentException(String.Format(msgFileNotFound, fileName));

            HolidayBaseCollection result;
            try {
                using (StreamReader reader = new StreamReader(fileName)) {
                    result = LoadHolidaysFromXml(reader.ReadToEnd());
                }
            } catch {
                // Reached only when opening or reading the file throws; an XML parse failure is
                // caught inside LoadHolidaysFromXml and leaves result null instead.
                result = LoadHolidaysFromOutlook(fileName);
            }
            // A null or empty collection is rejected, so a returned collection always holds at
            // least one holiday.
            if (result == null || result.Count == 0)
                throw new ArgumentException(String.Format(msgCantImportHolidays, fileName));
            return result;
        }
    }
}
