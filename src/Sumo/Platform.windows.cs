/*
 * Builds the content path; joining the empty root with it gives just "Content".
 */
using System.IO;

namespace Sumo
{
	public static class Platform
	{
		public static string Root
		{
			get { return ""; }
		}

		public static string Content
		{
			get { return "Content"; }
		}

		public static string ContentRoot
		{
			get { return Path.Combine(Root, Content); }
		}
	}
}
