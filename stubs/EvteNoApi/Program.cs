// Stand-in for the clinic's EvteNo API server, which can't be had here: sign-in, profile and
// visits, answered from data.json beside it. Listens on http://localhost:5080 unless --urls says
// otherwise.
using EvteNoApi;

await ApiServer.Create(args).RunAsync();
