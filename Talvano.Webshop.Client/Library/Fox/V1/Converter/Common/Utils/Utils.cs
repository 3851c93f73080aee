/*
 * Empty internal class whose only member is a parameterless constructor.
 */
using System;

namespace Talvano.Webshop.Client.Library.Fox.V1.Converter.Common.Utils
{
	internal class Utils
	{
		public Utils()
		{
		}
	}
}
