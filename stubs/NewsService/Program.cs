// Stand-in for the app's news service (the WCF service at Definitions.WCFconnectionString), which can't be
// had here: it answers the app's calls from the sample articles in articles.json. Start it with
// --urls http://127.0.0.1:PORT and point the app at it with http_proxy=http://127.0.0.1:PORT.
NewsService.NewsServer.Create(args).Run();
