// Stand-in for the game's leaderboard server: a small HTTP server on 127.0.0.1 that keeps the
// players sent to it in memory. Each request, GET /?id=&name=&country=&best=&total=, stores or
// updates that player, then the answer lists, a tab-separated line each and best first:
// RecordCountry (country, its best), TotalCountry (country, its players' summed totals),
// RecordUser and TotalUser (id, name, score, country).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class RankingServer
{
    private class Player
    {
        public string Id;
        public string Name;
        public int Country;
        public int Best;
        public int Total;
    }

    private readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();
    private readonly HttpListener _listener = new HttpListener();

    /// <summary>The server's address, on a free port chosen when it starts.</summary>
    public string Url { get; private set; }

    public RankingServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        _listener.Prefixes.Add(Url);
        _listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context = await _listener.GetContextAsync();
            byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request.QueryString));
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private string Answer(System.Collections.Specialized.NameValueCollection query)
    {
        lock (_players)
        {
            _players[query["id"]] = new Player
            {
                Id = query["id"],
                Name = query["name"],
                Country = int.Parse(query["country"]),
                Best = int.Parse(query["best"]),
                Total = int.Parse(query["total"])
            };
            StringBuilder answer = new StringBuilder();
            IEnumerable<IGrouping<int, Player>> countries = _players.Values.GroupBy(p => p.Country);
            foreach (var country in countries.Select(c => new { c.Key, Score = c.Max(p => p.Best) }).OrderByDescending(c => c.Score))
            {
                answer.Append("RecordCountry\t" + country.Key + "\t" + country.Score + "\n");
            }
            foreach (var country in countries.Select(c => new { c.Key, Score = c.Sum(p => p.Total) }).OrderByDescending(c => c.Score))
            {
                answer.Append("TotalCountry\t" + country.Key + "\t" + country.Score + "\n");
            }
            foreach (Player p in _players.Values.OrderByDescending(p => p.Best))
            {
                answer.Append("RecordUser\t" + p.Id + "\t" + p.Name + "\t" + p.Best + "\t" + p.Country + "\n");
            }
            foreach (Player p in _players.Values.OrderByDescending(p => p.Total))
            {
                answer.Append("TotalUser\t" + p.Id + "\t" + p.Name + "\t" + p.Total + "\t" + p.Country + "\n");
            }
            return answer.ToString();
        }
    }
}
