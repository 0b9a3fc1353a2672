/*
 * Checks that the Designer attribute on FCKeditor, read through TypeDescriptor, names
 * FCKeditorDesigner by its assembly-qualified name.
 */
using System.ComponentModel;
using FredCK;
using Xunit;

namespace WebControls.Tests
{
	public class FCKeditorTests
	{
		[Fact]
		public void DesignerAttributeNamesTheDesigner()
		{
			var designer = (DesignerAttribute)TypeDescriptor.GetAttributes(typeof(FCKeditor))[typeof(DesignerAttribute)];
			Assert.Equal(typeof(FCKeditorDesigner).AssemblyQualifiedName, designer.DesignerTypeName);
		}
	}
}
