/*
 * Checks how the host's "xx-YY" language becomes a language code and a Twitter query pair, and
 * which properties a property grid would show. Parallel runs are turned off for the whole assembly
 * so that tab tests cannot overwrite each other's static last-created browser form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LMHypKernelWrp10;
using LMWebCreatorKernelRes10;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LMTwitter.Tests
{
	public class OBJTwitterTests
	{
		[Fact]
		public void LanguageIsTheFirstPartOfTheHostsLanguage()
		{
			OBJTwitter objTwitter = new OBJTwitter(new CLMObject(new CLMKernel("fr-FR", false)));
			Assert.Equal("fr", objTwitter.GetAppliactionLanguage());
			Assert.Equal("lang=fr", objTwitter.GetTwitterQueryAppliactionLanguage());
		}

		[Fact]
		public void PropertyGridHidesTheLinkProperties()
		{
			CLMObject obj = new CLMObject(new CLMKernel("en-US", false));
			string[] linkProperties = { "Event_Action", "Link", "RollOver", "ToolTip" };
			// Names of the properties a grid would show, sorted so the comparison ignores
			// declaration order.
			Func<object, string[]> browsable = o => TypeDescriptor.GetProperties(o, new Attribute[] { BrowsableAttribute.Yes })
				.Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n).ToArray();
			Assert.Equal(linkProperties, browsable(new ClassBasePropertiesObject()));
			// The base class shows exactly the four link properties; the Twitter wrapper must show
			// none of them.
			Assert.Empty(browsable(new TwitterPropertyClass(obj, new OBJTwitter(obj))).Intersect(linkProperties));
		}
	}
}
