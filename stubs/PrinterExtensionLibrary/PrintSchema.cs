// Stand-in for the printer maker's print ticket library (Selnevel.IJ.PrinterExtensionLibrary), which cannot be had.
// A ticket joins a device's print capabilities document and its current print ticket document (Print Schema XML):
// features, parameters and properties are looked up by their "name" attribute (e.g. "psk:PageMediaSize") among
// the capabilities; the option a feature has selected, and a parameter's value, are read from and written to the
// print ticket.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text;
using System.Xml.Linq;

namespace Selnevel.IJ.PrinterExtensionLibrary
{
    public interface ISelnevelPrintSchema
    {
        string Name { get; }
    }

    public class SelnevelPrintingPrintTicket
    {
        internal static readonly XNamespace Psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";

        private readonly XDocument _capabilities;
        private XDocument _ticket;

        public SelnevelPrintingPrintTicket(string printCapabilitiesXml, string printTicketXml)
        {
            _capabilities = XDocument.Parse(printCapabilitiesXml);
            _ticket = XDocument.Parse(printTicketXml);
        }

        public string CurrentPrintTicketXml
        {
            get => _ticket.ToString();
            set => _ticket = XDocument.Parse(value);
        }

        internal XElement Ticket => _ticket.Root;

        public ISelnevelPrintSchema GetElement(string name)
        {
            XElement element = _capabilities.Root.Elements().FirstOrDefault(e => (string)e.Attribute("name") == name);
            switch (element?.Name.LocalName)
            {
                case "Feature": return new SelnevelPrintSchemaFeature(this, element);
                case "ParameterDef": return new SelnevelPrintSchemaParameter(this, element);
                case "Property": return new SelnevelPrintSchemaProperty(element);
                default: return null;
            }
        }

        /// <summary>The current print ticket as a checked PrintTicket; null when it is no valid print ticket.</summary>
        public PrintTicket Validate()
        {
            try
            {
                return new PrintTicket(new MemoryStream(Encoding.UTF8.GetBytes(CurrentPrintTicketXml)));
            }
            catch (System.FormatException)
            {
                return null;
            }
        }

        public void Commit(PrintTicket printTicket)
        {
            _ticket = XDocument.Load(printTicket.GetXmlStream());
        }
    }

    /// <summary>A property, or a scored property, with its value and the properties it holds.</summary>
    public class SelnevelPrintSchemaProperty : ISelnevelPrintSchema
    {
        private readonly XElement _element;

        internal SelnevelPrintSchemaProperty(XElement element)
        {
            _element = element;
        }

        public string Name => (string)_element.Attribute("name");

        public string DisplayName => GetProperty("psk:DisplayName")?.Value ?? Name;

        public string Value => (string)_element.Element(SelnevelPrintingPrintTicket.Psf + "Value") ?? string.Empty;

        public SelnevelPrintSchemaProperty GetProperty(string name) => Find(_element, name);

        internal static SelnevelPrintSchemaProperty Find(XElement parent, string name)
        {
            XElement element = parent.Elements().FirstOrDefault(e => (e.Name.LocalName == "Property" || e.Name.LocalName == "ScoredProperty") && (string)e.Attribute("name") == name);
            return element == null ? null : new SelnevelPrintSchemaProperty(element);
        }
    }

    public class SelnevelPrintSchemaOption : ISelnevelPrintSchema
    {
        private readonly XElement _element;

        internal SelnevelPrintSchemaOption(XElement element)
        {
            _element = element;
        }

        public string Name => (string)_element.Attribute("name");

        public string DisplayName => GetProperty("psk:DisplayName")?.Value ?? Name;

        /// <summary>True when the capabilities mark the option as constrained by the current settings.</summary>
        public bool Constrained => (GetProperty("psk:Constrained")?.Value ?? "psk:None") != "psk:None";

        public SelnevelPrintSchemaProperty GetProperty(string name) => SelnevelPrintSchemaProperty.Find(_element, name);
    }

    public class SelnevelPrintSchemaFeature : ISelnevelPrintSchema
    {
        private readonly SelnevelPrintingPrintTicket _owner;
        private readonly XElement _element;

        internal SelnevelPrintSchemaFeature(SelnevelPrintingPrintTicket owner, XElement element)
        {
            _owner = owner;
            _element = element;
        }

        public string Name => (string)_element.Attribute("name");

        public List<SelnevelPrintSchemaOption> Options =>
            _element.Elements(SelnevelPrintingPrintTicket.Psf + "Option").Select(o => new SelnevelPrintSchemaOption(o)).ToList();

        public SelnevelPrintSchemaOption SelectedOption
        {
            get
            {
                string selected = (string)TicketFeature()?.Element(SelnevelPrintingPrintTicket.Psf + "Option")?.Attribute("name");
                return Options.FirstOrDefault(o => o.Name == selected);
            }
            set
            {
                XElement feature = TicketFeature();
                if (feature == null)
                {
                    feature = new XElement(SelnevelPrintingPrintTicket.Psf + "Feature", new XAttribute("name", Name));
                    _owner.Ticket.Add(feature);
                }
                feature.Elements(SelnevelPrintingPrintTicket.Psf + "Option").Remove();
                feature.Add(new XElement(SelnevelPrintingPrintTicket.Psf + "Option", new XAttribute("name", value.Name)));
            }
        }

        private XElement TicketFeature() =>
            _owner.Ticket.Elements(SelnevelPrintingPrintTicket.Psf + "Feature").FirstOrDefault(e => (string)e.Attribute("name") == Name);
    }

    public class SelnevelPrintSchemaParameter : ISelnevelPrintSchema
    {
        private readonly SelnevelPrintingPrintTicket _owner;
        private readonly XElement _element;

        internal SelnevelPrintSchemaParameter(SelnevelPrintingPrintTicket owner, XElement element)
        {
            _owner = owner;
            _element = element;
        }

        public string Name => (string)_element.Attribute("name");

        /// <summary>The value the print ticket initialises the parameter with.</summary>
        public string Value
        {
            get => (string)Init()?.Element(SelnevelPrintingPrintTicket.Psf + "Value") ?? string.Empty;
            set
            {
                XElement init = Init();
                if (init == null)
                {
                    init = new XElement(SelnevelPrintingPrintTicket.Psf + "ParameterInit", new XAttribute("name", Name));
                    _owner.Ticket.Add(init);
                }
                init.SetElementValue(SelnevelPrintingPrintTicket.Psf + "Value", value);
            }
        }

        public SelnevelPrintSchemaProperty GetProperty(string name) => SelnevelPrintSchemaProperty.Find(_element, name);

        private XElement Init() =>
            _owner.Ticket.Elements(SelnevelPrintingPrintTicket.Psf + "ParameterInit").FirstOrDefault(e => (string)e.Attribute("name") == Name);
    }
}
