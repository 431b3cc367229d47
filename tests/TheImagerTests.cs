/*
 * Round-trips TheImager's settings through its XML configuration file and checks the errors from
 * import and load. TheImager.Instance is one shared object, so the constructor points its private
 * configuration path at a fresh temporary folder and keeps the seven properties the tests change.
 * Dispose puts them back in the same order and deletes the folder.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Capture.Model;
using Xunit;

namespace Capture.Tests
{
    public class TheImagerTests : IDisposable
    {
        readonly TheImager imager = TheImager.Instance;
        readonly FieldInfo fileField = typeof(TheImager).GetField("_configurationFile", BindingFlags.NonPublic | BindingFlags.Instance);
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Index order matters: 0 is the configuration path, then SavePath, JpgQuality, MirrorX,
        /// AnnotateScaleBarLength, CurrentCalibrationMode and SaveFile, matching the casts in
        /// Dispose.
        /// </summary>
        readonly object[] kept;

        public TheImagerTests()
        {
            Directory.CreateDirectory(dir);
            kept = new object[] { fileField.GetValue(imager), imager.SavePath, imager.JpgQuality, imager.MirrorX, imager.AnnotateScaleBarLength, imager.CurrentCalibrationMode, imager.SaveFile };
            // From here on, Save and Load use the temporary file and not the real configuration.
            fileField.SetValue(imager, Path.Combine(dir, "configuration.xml"));
        }

        public void Dispose()
        {
            fileField.SetValue(imager, kept[0]);
            imager.SavePath = (string)kept[1];
            imager.JpgQuality = (int)kept[2];
            imager.MirrorX = (bool)kept[3];
            imager.AnnotateScaleBarLength = (float)kept[4];
            imager.CurrentCalibrationMode = (TheImager.CalibrationModes)kept[5];
            imager.SaveFile = (string)kept[6];
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SaveThenLoad_RestoresThePropertiesFromImagerPropertyNodes()
        {
            imager.SavePath = @"D:\My Images";
            imager.JpgQuality = 55;
            imager.MirrorX = true;
            imager.AnnotateScaleBarLength = 100.5f;
            imager.CurrentCalibrationMode = TheImager.CalibrationModes.Automatic;
            // A null SaveFile is saved and comes back from Load as an empty string, as the last
            // assertion checks.
            imager.SaveFile = null;
            imager.Save();

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "configuration.xml"));
            Assert.Equal("Imager", doc.DocumentElement.Name);
            // The float is written with a period, so 100.5f appears as the text 100.5, and the
            // enum is written by its name.
            Assert.Equal("100.5", doc.SelectSingleNode("/Imager/Property[@Name='AnnotateScaleBarLength']/@Value").Value);
            Assert.Equal("Automatic", doc.SelectSingleNode("/Imager/Property[@Name='CurrentCalibrationMode']/@Value").Value);

            // Every saved property is changed before Load, so each assertion can only pass if Load
            // restored that value from the file.
            imager.SavePath = "elsewhere";
            imager.JpgQuality = 1;
            imager.MirrorX = false;
            imager.AnnotateScaleBarLength = 1;
            imager.CurrentCalibrationMode = TheImager.CalibrationModes.Manual;
            imager.Load();

            Assert.Equal(@"D:\My Images", imager.SavePath);
            Assert.Equal(55, imager.JpgQuality);
            Assert.True(imager.MirrorX);
            Assert.Equal(100.5f, imager.AnnotateScaleBarLength);
            Assert.Equal(TheImager.CalibrationModes.Automatic, imager.CurrentCalibrationMode);
            Assert.Equal("", imager.SaveFile);
        }

        [Fact]
        public void Import_RefusesAFileWithoutImagerRootOrWithAnUnknownNodeAndLoadWrapsBadXml()
        {
            // ImportConfiguration reads from an XmlTextReader over a string, so these cases never
            // touch the configuration file.
            Exception ex = Assert.Throws<Exception>(() => imager.ImportConfiguration(new XmlTextReader(new StringReader("<?xml version=\"1.0\"?><Settings><Property Name=\"JpgQuality\" Value=\"70\" /></Settings>"))));
            Assert.Equal("No Imager root element found.", ex.Message);

            // Properties before the unknown node stay applied; an unknown property name is skipped.
            ex = Assert.Throws<Exception>(() => imager.ImportConfiguration(new XmlTextReader(new StringReader("<Imager><Property Name=\"JpgQuality\" Value=\"70\" /><Property Name=\"Nothing\" Value=\"1\" /><Camera /></Imager>"))));
            Assert.Equal("Unrecognised Camera node.", ex.Message);
            Assert.Equal(70, imager.JpgQuality);

            // A truncated element makes the XML reader fail, and Load is expected to wrap that
            // XmlException in a plain Exception.
            File.WriteAllText(Path.Combine(dir, "configuration.xml"), "<Imager><Property Name=\"JpgQuality\"");
            ex = Assert.Throws<Exception>(() => imager.Load());
            Assert.Equal("Failed to load configuration.", ex.Message);
            Assert.IsType<XmlException>(ex.InnerException);
        }
    }
}
