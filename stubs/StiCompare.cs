// Stand-in for the report comparison of the report library. It compares two templates element by
// element (pages and components, data sources and their columns, relations, business objects and
// their columns, variables, styles and the report's own properties) and offers the actions that
// remove each difference.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Stimulsoft.Report.Compare
{
    public enum StiCompareStatus
    {
        High,
        Middle,
        Low
    }

    public class StiCompare
    {
        /// <summary>
        /// Maps a template's ReportFile to the label that messages give it.
        /// </summary>
        public static Hashtable ReportsKeys { get; set; } = new Hashtable();

        public StiCompareStatus Status { get; internal set; }

        public string ShortMessage { get; internal set; }

        public string LongMessage { get; internal set; }

        public List<StiAction> Actions { get; } = new List<StiAction>();

        public StiReport Report1 { get; internal set; }

        public StiReport Report2 { get; internal set; }

        public object Element1 { get; internal set; }

        public object Element2 { get; internal set; }

        internal static string Label(StiReport report)
        {
            return ReportsKeys.Contains(report.ReportFile) ? ReportsKeys[report.ReportFile].ToString() : report.ReportName;
        }
    }

    public class StiReportPropertiesCompare : StiCompare { }

    public class StiReportDifferentComponentsCompare : StiCompare { }

    public class StiComponentPropertiesCompare : StiCompare { }

    public class StiReportDifferentDataSourceCompare : StiCompare { }

    public class StiDataSourcePropertiesCompare : StiCompare { }

    public class StiDataSourceDifferentColumnCompare : StiCompare { }

    public class StiReportDifferentDataRelationCompare : StiCompare { }

    public class StiDataRelationPropertiesCompare : StiCompare { }

    public class StiReportDifferentBusinessObjectCompare : StiCompare { }

    public class StiBusinessObjectPropertiesCompare : StiCompare { }

    public class StiBusinessObjectDifferentColumnCompare : StiCompare { }

    public class StiReportDifferentVariableCompare : StiCompare { }

    public class StiVariablePropertiesCompare : StiCompare { }

    public class StiReportDifferentStyleCompare : StiCompare { }

    public class StiStylePropertiesCompare : StiCompare { }

    public class StiCompareEngine
    {
        public List<StiCompare> CompareReport(StiReport report1, StiReport report2)
        {
            var compares = new List<StiCompare>();
            Properties<StiReportPropertiesCompare>(compares, StiCompareStatus.Low, report1, report1.Root, report2, report2.Root);
            Compare<StiReportDifferentComponentsCompare, StiComponentPropertiesCompare>(compares, report1, report2,
                report => report.Root.Elements("Pages").Descendants().Where(e => e.Name == "Page" || e.Name == "Component"));
            Compare<StiReportDifferentDataSourceCompare, StiDataSourcePropertiesCompare>(compares, report1, report2, report => Items(report, "Dictionary", "DataSource"));
            Columns<StiDataSourceDifferentColumnCompare>(compares, report1, report2, "DataSource");
            Compare<StiReportDifferentDataRelationCompare, StiDataRelationPropertiesCompare>(compares, report1, report2, report => Items(report, "Dictionary", "Relation"));
            Compare<StiReportDifferentBusinessObjectCompare, StiBusinessObjectPropertiesCompare>(compares, report1, report2, report => Items(report, "Dictionary", "BusinessObject"));
            Columns<StiBusinessObjectDifferentColumnCompare>(compares, report1, report2, "BusinessObject");
            Compare<StiReportDifferentVariableCompare, StiVariablePropertiesCompare>(compares, report1, report2, report => Items(report, "Dictionary", "Variable"));
            Compare<StiReportDifferentStyleCompare, StiStylePropertiesCompare>(compares, report1, report2, report => Items(report, "Styles", "Style"));
            return compares;
        }

        private static IEnumerable<XElement> Items(StiReport report, string container, string name)
        {
            return report.Root.Elements(container).Elements(name);
        }

        private static XElement Find(IEnumerable<XElement> elements, XElement element)
        {
            return elements.FirstOrDefault(e => (string)e.Attribute("Name") == (string)element.Attribute("Name"));
        }

        private static string Describe(XElement element)
        {
            string name = (string)element.Attribute("Name");
            if (name == null)
            {
                return "Report";
            }
            return element.Name.LocalName + " \"" + (element.Name == "Column" ? element.Parent.Attribute("Name").Value + "." : "") + name + "\"";
        }

        private static void Compare<TDifferent, TProperties>(List<StiCompare> compares, StiReport report1, StiReport report2, Func<StiReport, IEnumerable<XElement>> elements)
            where TDifferent : StiCompare, new()
            where TProperties : StiCompare, new()
        {
            List<XElement> elements1 = elements(report1).ToList();
            List<XElement> elements2 = elements(report2).ToList();
            OnlyIn<TDifferent>(compares, report1, elements1, report2, elements2);
            OnlyIn<TDifferent>(compares, report2, elements2, report1, elements1);

            foreach (XElement element1 in elements1)
            {
                XElement element2 = Find(elements2, element1);
                if (element2 != null)
                {
                    Properties<TProperties>(compares, StiCompareStatus.Middle, report1, element1, report2, element2);
                }
            }
        }

        /// <summary>
        /// Columns are compared only for the data sources or business objects that both have.
        /// </summary>
        private static void Columns<TDifferent>(List<StiCompare> compares, StiReport report1, StiReport report2, string owner)
            where TDifferent : StiCompare, new()
        {
            foreach (XElement owner1 in Items(report1, "Dictionary", owner))
            {
                XElement owner2 = Find(Items(report2, "Dictionary", owner), owner1);
                if (owner2 != null)
                {
                    List<XElement> columns1 = owner1.Elements("Column").ToList();
                    List<XElement> columns2 = owner2.Elements("Column").ToList();
                    OnlyIn<TDifferent>(compares, report1, columns1, report2, columns2);
                    OnlyIn<TDifferent>(compares, report2, columns2, report1, columns1);
                }
            }
        }

        private static void OnlyIn<T>(List<StiCompare> compares, StiReport report, List<XElement> elements, StiReport other, List<XElement> others)
            where T : StiCompare, new()
        {
            foreach (XElement element in elements)
            {
                // An element inside one that is missing too goes with its parent.
                if (Find(others, element) != null || elements.Contains(element.Parent) && Find(others, element.Parent) == null)
                {
                    continue;
                }

                string label = StiCompare.Label(report);
                string otherLabel = StiCompare.Label(other);
                var add = new StiAddAction { Name = "Add", Description = "Add the " + Describe(element) + " to " + otherLabel };
                if (element.Name == "Relation")
                {
                    string missing = new[] { (string)element.Attribute("ParentSource"), (string)element.Attribute("ChildSource") }
                        .FirstOrDefault(source => Items(other, "Dictionary", "DataSource").All(d => (string)d.Attribute("Name") != source));
                    if (missing != null)
                    {
                        add.Enabled = false;
                        add.Comment = otherLabel + " has no data source \"" + missing + "\" for this relation.";
                    }
                }

                var compare = new T
                {
                    Status = StiCompareStatus.High,
                    ShortMessage = Describe(element) + " is only in " + label,
                    LongMessage = label + " has the " + Describe(element) + ", " + otherLabel + " has not.",
                    Report1 = report,
                    Element1 = element,
                    Report2 = other
                };
                compare.Actions.Add(add);
                compare.Actions.Add(new StiDeleteAction { Name = "Delete", Description = "Delete the " + Describe(element) + " from " + label });
                compare.Actions.Add(new StiCopyAllAction());
                compares.Add(compare);
            }
        }

        /// <summary>
        /// One compare for each attribute whose value differs; an absent attribute is a value too.
        /// </summary>
        private static void Properties<T>(List<StiCompare> compares, StiCompareStatus status, StiReport report1, XElement element1, StiReport report2, XElement element2)
            where T : StiCompare, new()
        {
            foreach (string property in element1.Attributes().Concat(element2.Attributes()).Select(a => a.Name.LocalName).Distinct())
            {
                string value1 = (string)element1.Attribute(property);
                string value2 = (string)element2.Attribute(property);
                if (value1 == value2)
                {
                    continue;
                }

                string label1 = StiCompare.Label(report1);
                string label2 = StiCompare.Label(report2);
                var compare = new T
                {
                    Status = status,
                    ShortMessage = Describe(element1) + ": " + property + " differs",
                    LongMessage = "The " + property + " of the " + Describe(element1) + " is " + Quote(value1) + " in " + label1 + " and " + Quote(value2) + " in " + label2 + ".",
                    Report1 = report1,
                    Element1 = element1,
                    Report2 = report2,
                    Element2 = element2
                };
                compare.Actions.Add(new StiCopyValueAction(property, true) { Name = "Copy to " + label2, Description = "Set the " + property + " in " + label2 + " to " + Quote(value1) });
                compare.Actions.Add(new StiCopyValueAction(property, false) { Name = "Copy to " + label1, Description = "Set the " + property + " in " + label1 + " to " + Quote(value2) });
                compare.Actions.Add(new StiCopyAllAction());
                compares.Add(compare);
            }
        }

        private static string Quote(string value)
        {
            return value == null ? "not set" : "\"" + value + "\"";
        }
    }

    public abstract class StiAction
    {
        /// <summary>
        /// Raised after every action is invoked.
        /// </summary>
        public static event EventHandler ActionEvent;

        public string Name { get; internal set; }

        public string Description { get; internal set; }

        public bool Enabled { get; internal set; } = true;

        /// <summary>
        /// Why the action is disabled.
        /// </summary>
        public string Comment { get; internal set; }

        public void Invoke(StiReport report1, object element1, StiReport report2, object element2)
        {
            this.Apply(report1, element1, report2, element2);
            ActionEvent?.Invoke(this, EventArgs.Empty);
        }

        internal abstract void Apply(StiReport report1, object element1, StiReport report2, object element2);
    }

    /// <summary>
    /// Copies the element, children included, into the second template under the parent of the
    /// same name.
    /// </summary>
    internal class StiAddAction : StiAction
    {
        internal override void Apply(StiReport report1, object element1, StiReport report2, object element2)
        {
            XElement element = (XElement)element1;
            XName parent = element.Parent.Name;
            string parentName = (string)element.Parent.Attribute("Name");
            if (parentName == null && report2.Root.Element(parent) == null)
            {
                report2.Root.Add(new XElement(parent));
            }
            XElement target = parentName == null ? report2.Root.Element(parent)
                : report2.Root.Descendants(parent).First(e => (string)e.Attribute("Name") == parentName);
            target.Add(new XElement(element));
        }
    }

    internal class StiDeleteAction : StiAction
    {
        internal override void Apply(StiReport report1, object element1, StiReport report2, object element2)
        {
            ((XElement)element1).Remove();
        }
    }

    internal class StiCopyValueAction : StiAction
    {
        private readonly string property;
        private readonly bool toSecond;

        internal StiCopyValueAction(string property, bool toSecond)
        {
            this.property = property;
            this.toSecond = toSecond;
        }

        internal override void Apply(StiReport report1, object element1, StiReport report2, object element2)
        {
            XElement from = (XElement)(this.toSecond ? element1 : element2);
            XElement to = (XElement)(this.toSecond ? element2 : element1);
            to.SetAttributeValue(this.property, (string)from.Attribute(this.property));
        }
    }

    /// <summary>
    /// Invoked as Invoke(report1, compares, report2, typeFullName): runs the first action of every
    /// compare of that type and that Report1 whose actions are all enabled.
    /// </summary>
    public class StiCopyAllAction : StiAction
    {
        public StiCopyAllAction()
        {
            this.Name = "Apply to All";
            this.Description = "Apply the first action to every difference of this kind";
        }

        internal override void Apply(StiReport report1, object element1, StiReport report2, object element2)
        {
            foreach (StiCompare compare in ((List<StiCompare>)element1).Where(c => c.GetType().FullName == (string)element2 && c.Report1 == report1 && c.Actions.All(a => a.Enabled)))
            {
                compare.Actions[0].Invoke(compare.Report1, compare.Element1, compare.Report2, compare.Element2);
            }
        }
    }
}
