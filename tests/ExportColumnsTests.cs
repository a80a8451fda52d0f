/*
 * Loads Datagrid.xaml from the test output folder and checks that its 18 text columns, in order,
 * bind to the Workday property that Utils.GetProperty returns for the same index, keeping grid and
 * export in step.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ElreRel.Clases;
using Xunit;

namespace ElreRel.Tests
{
    public class ExportColumnsTests
    {
        [Fact]
        public void EachGridColumnShowsThePropertyThatTheExportWritesForItsIndex()
        {
            XNamespace wpf = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            string xaml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Datagrid.xaml");
            // Each Binding attribute is reduced to its bare path, so {Binding X} becomes X.
            string[] bindings = XDocument.Load(xaml).Descendants(wpf + "DataGridTextColumn")
                .Select(c => c.Attribute("Binding").Value.Replace("{Binding ", "").TrimEnd('}'))
                .ToArray();

            Assert.Equal(18, bindings.Length);
            for (int i = 0; i < bindings.Length; i++)
            {
                PropertyInfo exported = Utils.GetProperty(typeof(Workday), i);
                // A column may bind either the property itself or its _string variant.
                Assert.Contains(bindings[i], new[] { exported.Name, exported.Name + "_string" });
            }
        }
    }
}
