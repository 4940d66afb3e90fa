// Part of the stand-in for the Swiss Post barcode SOAP web service: the catalogue file it answers
// from (service groups, basic services, their additional services and delivery instructions, label
// layouts and franking licences).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SwissPostBarcodeService
{
	/// <summary>
	/// Loads an XML catalogue: group elements with basic services (space-separated codes and
	/// layouts, additional and delivery children), layout elements, and licence elements mapping
	/// each number to space-separated group ids, a later duplicate number replacing the earlier.
	/// Lookups ignore case; FindBasicService needs the exact set of codes, so given codes "a b" it
	/// finds neither "A" nor "A B C".
	/// </summary>
	public class Catalogue
	{
		public List<Group> Groups = new List<Group> ();
		public List<Layout> Layouts = new List<Layout> ();
		public Dictionary<string, int[]> Licences = new Dictionary<string, int[]> ();

		public static Catalogue Load(string path)
		{
			XElement root = XDocument.Load (path).Root;
			var catalogue = new Catalogue ();
			foreach (XElement group in root.Elements ("group"))
			{
				var g = new Group { Id = (int) group.Attribute ("id"), Description = (string) group.Attribute ("description") };
				foreach (XElement basic in group.Elements ("basic"))
				{
					g.BasicServices.Add (new BasicService
					{
						Group = g,
						Codes = Catalogue.Split ((string) basic.Attribute ("codes")),
						Description = (string) basic.Attribute ("description"),
						Layouts = Catalogue.Split ((string) basic.Attribute ("layouts")),
						Additional = basic.Elements ("additional").Select (Catalogue.Code).ToList (),
						Delivery = basic.Elements ("delivery").Select (Catalogue.Code).ToList (),
					});
				}
				catalogue.Groups.Add (g);
			}
			foreach (XElement layout in root.Elements ("layout"))
			{
				catalogue.Layouts.Add (new Layout
				{
					Name = (string) layout.Attribute ("name"),
					Width = (int) layout.Attribute ("width"),
					Height = (int) layout.Attribute ("height"),
					MaxServices = (int) layout.Attribute ("maxServices"),
					MaxDeliveryInstructions = (int) layout.Attribute ("maxDeliveryInstructions"),
					FreeText = (bool) layout.Attribute ("freeText"),
				});
			}
			foreach (XElement licence in root.Elements ("licence"))
			{
				catalogue.Licences[(string) licence.Attribute ("number")] = Catalogue.Split ((string) licence.Attribute ("groups")).Select (int.Parse).ToArray ();
			}
			return catalogue;
		}

		public IEnumerable<BasicService> BasicServices
		{
			get { return this.Groups.SelectMany ((g) => g.BasicServices); }
		}

		/// <summary>
		/// The basic service whose codes are exactly the given ones, in any order and case.
		/// </summary>
		public BasicService FindBasicService(IEnumerable<string> codes)
		{
			var set = new HashSet<string> (codes, StringComparer.OrdinalIgnoreCase);
			return this.BasicServices.FirstOrDefault ((b) => set.SetEquals (b.Codes));
		}

		public Layout FindLayout(string name)
		{
			return this.Layouts.FirstOrDefault ((l) => string.Equals (l.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		public bool IsKnownCode(string code)
		{
			return this.BasicServices.Any ((b) => b.Codes.Contains (code, StringComparer.OrdinalIgnoreCase)
				|| b.Additional.Concat (b.Delivery).Any ((c) => string.Equals (c.Code, code, StringComparison.OrdinalIgnoreCase)));
		}

		private static string[] Split(string text)
		{
			return (text ?? "").Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static ServiceCode Code(XElement element)
		{
			return new ServiceCode { Code = (string) element.Attribute ("code"), Description = (string) element.Attribute ("description") };
		}

		public class Group
		{
			public int Id;
			public string Description;
			public List<BasicService> BasicServices = new List<BasicService> ();
		}

		public class BasicService
		{
			public Group Group;
			public string[] Codes;
			public string Description;
			public string[] Layouts;
			public List<ServiceCode> Additional;
			public List<ServiceCode> Delivery;
		}

		public class ServiceCode
		{
			public string Code;
			public string Description;
		}

		public class Layout
		{
			public string Name;
			public int Width;
			public int Height;
			public int MaxServices;
			public int MaxDeliveryInstructions;
			public bool FreeText;
		}
	}
}
