// Does the FoxPro host's part: the ERP's program creates FoxClient through COM and makes these calls.
// Usage: dataDir upgradeDir outDir url apiKey email password categories|clients|addresses|products|sales|orders
using System;
using Talvano.Webshop.Client.Library.Fox.V1;

if (args.Length < 8)
{
    Console.WriteLine("usage: dataDir upgradeDir outDir url apiKey email password categories|clients|addresses|products|sales|orders");
    return 1;
}

IFoxClient client = new FoxClient(args[0], args[1], args[2]);
client.SetWebshopUrl(args[3]);
client.SetApiKey(args[4]);
client.Init();
client.Login(args[5], args[6]);

switch (args[7])
{
    case "categories": client.UploadCategories(); Console.WriteLine("categories uploaded"); break;
    case "clients": Console.WriteLine("not uploaded: " + client.UploadClients()); break;
    case "addresses": Console.WriteLine("not uploaded: " + client.UploadAddresses()); break;
    case "products": client.UploadProducts(); Console.WriteLine("products uploaded"); break;
    case "sales": client.UploadSales(); Console.WriteLine("sales uploaded"); break;
    case "orders": client.DownloadOrders(); Console.WriteLine("orders written to " + args[2]); break;
    default: Console.WriteLine("unknown call: " + args[7]); return 1;
}
return 0;
