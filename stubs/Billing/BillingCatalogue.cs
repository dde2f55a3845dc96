// Stand-in for the stores' product listings: the products of catalogue.txt beside the stand-in
// (SKU, title, price, description, tab-separated), for the SKUs the game asked about.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class BillingCatalogue
{
	public static List<string[]> Find (List<string> skus)
	{
		string[][] lines = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Billing", "catalogue.txt"))
			.Where (l => l.Length > 0).Select (l => l.Split ('\t')).ToArray ();
		return skus.Select (s => lines.FirstOrDefault (l => l [0] == s)).Where (l => l != null).ToList ();
	}
}
