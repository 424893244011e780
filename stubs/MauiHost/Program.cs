// Stand-in for the Android host: starts the app and prints each page that its window shows.
using MauiHost;

HostStandIn.Start(page => Console.WriteLine(page is NavigationPage navigation
	? $"Página: NavigationPage({navigation.CurrentPage.GetType().Name})"
	: $"Página: {page.GetType().Name} \"{page.Title}\""));
