using System;
using System.Collections.Generic;
using System.IO;
using Kline;
using Xunit;

namespace Kline.Tests
{
    // The settings file is shared by every GraphParam, so these tests never run in parallel.
    [Collection("settings file")]
    public class GraphParamTests : IDisposable
    {
        // The path GraphParam builds; on Linux the backslashes are part of one file name.
        private static readonly string SettingsPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "Plugins\\Kline\\setting\\ServerInfo.xml";

        public GraphParamTests()
        {
            File.Delete(SettingsPath);
        }

        public void Dispose()
        {
            File.Delete(SettingsPath);
        }

        [Fact]
        public void BarWidth_MissingFileIsCreatedWithWidth4_AndZoomedWidthIsReadBack()
        {
            GraphParam param = new GraphParam();
            Assert.Equal(4, param.SingleBarWidth);
            Assert.True(File.Exists(SettingsPath));
            Assert.Equal(4, new GraphParam().SingleBarWidth);

            // A view binding Offset (RightStartIndex steps) must hear of every change of the step.
            List<string> changed = new List<string>();
            param.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            param.SingleBarWidth = 9;
            param.Gap = 2;
            param.ModifyBarWidth();

            Assert.Equal(2, changed.FindAll(name => name == "Offset").Count);
            Assert.Equal(9, new GraphParam().SingleBarWidth);
        }

        [Fact]
        public void LoadBarWidth_LastValidNodeWins_BadNodesAreOnlyLogged()
        {
            File.WriteAllText(SettingsPath,
                "<config><Kline><Kline value=\"7\" /><Kline value=\"12\" /><Kline value=\"wide\" /><Kline /></Kline></config>");

            Assert.Equal(12, new GraphParam().SingleBarWidth);
        }

        [Fact]
        public void ModifyBarWidth_WithoutFile_WritesNothing()
        {
            GraphParam param = new GraphParam();
            File.Delete(SettingsPath);
            param.SingleBarWidth = 10;

            param.ModifyBarWidth();

            Assert.False(File.Exists(SettingsPath));
        }
    }
}
