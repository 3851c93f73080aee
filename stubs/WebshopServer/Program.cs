// Stand-in for the webshop server (not available here): an in-memory admin API that answers every
// path WebshopClient, HttpManager and the image uploader call.
WebshopServer.ShopServer.Build(args).Run();
