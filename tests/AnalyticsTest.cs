/*
 * Tests two things about analytics: that the event manager holds events back until Firebase is
 * ready and respects the user's opt-in, and that the CSV upload is sent as JSON. A helper builds a
 * manager under a fresh root with its data toggle off. The first test takes it through start-up,
 * opting out, and a later start that must read the stored choice back from PlayerPrefs. The upload
 * test opens a raw TCP listener on loopback and points HttpClient's process-wide default proxy at
 * it. It then checks the request text and the logged result for a 200 and a 500 answer.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnalyticsTest : SceneTest
{
    static AnalyticsEventManager Manager(out GameObject root)
    {
        // Callers activate the root themselves, after they have added whatever else the test needs
        // under it.
        root = Scene.Root("Analytics");
        AnalyticsEventManager analytics = Scene.Add<AnalyticsEventManager>("Analytics", root.transform);
        analytics.dataToggle = Scene.Add<Toggle>("DataToggle", analytics.transform);
        // The toggle starts off, so if isOn is true later, the manager turned it on itself.
        analytics.dataToggle.isOn = false;
        return analytics;
    }

    [Fact]
    public void EventsWaitForFirebaseAndFollowTheOptIn()
    {
        GameObject root;
        AnalyticsEventManager analytics = Manager(out root);
        AnalyticsSetScreenName screen = Scene.Add<AnalyticsSetScreenName>("Menu", root.transform);
        screen.screenName = "menu";
        screen.screenClass = "Menu";
        screen.firstScreen = true;
        root.SetActive(true);
        // Split gives one more piece than there are matches, so this asserts the screen line was
        // logged exactly twice on activation.
        Assert.Equal(2, Output.Split("analytics screen: menu (Menu)").Length - 1);

        // Both events are dispatched before Firebase is ready: app_open is expected to appear once
        // start-up finishes, but too_early never appears.
        analytics.Dispatch("app_open");
        analytics.Dispatch("too_early", new Parameter("n", 1));
        EngineHost.RunFrame();
        Assert.True(analytics.dataToggle.isOn);
        Assert.DoesNotContain("app_open", Output);
        // Running 1.1 s goes a little past the start-up delay.
        EngineHost.RunSeconds(1.1f);
        Assert.Contains("analytics: app_open", Output);
        Assert.DoesNotContain("too_early", Output);
        analytics.Dispatch("level_done", new Parameter("level", 3), new Parameter("type", "Join"));
        // Parameters are logged as name=value pairs in dispatch order.
        Assert.Contains("analytics: level_done level=3 type=Join", Output);

        analytics.SetAnalyticsState(false);
        // Calling Firebase directly does not get round the opt-out: neither this event nor one
        // dispatched after collection is re-enabled is logged.
        FirebaseAnalytics.LogEvent("collected");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        analytics.Dispatch("after_opt_out");
        EngineHost.RunSeconds(1.1f);
        Assert.DoesNotContain("after_opt_out", Output);
        Assert.DoesNotContain("collected", Output);
        Assert.False(analytics.dataToggle.isOn);
        Assert.Equal(0, PlayerPrefs.GetInt("AnalyticsEnabled"));

        // A second manager plays the next app start: its toggle is set on before activation, and
        // the stored 0 must turn it back off and drop the dispatch.
        AnalyticsEventManager next = Manager(out root);
        next.dataToggle.isOn = true;
        root.SetActive(true);
        EngineHost.RunSeconds(1.1f);
        next.Dispatch("next_start");
        Assert.False(next.dataToggle.isOn);
        Assert.DoesNotContain("next_start", Output);
        next.SetAnalyticsState(true);
        // Turning analytics back on reports the change itself, with state=1.
        Assert.Contains("analytics: analytics_state_changed state=1", Output);
    }

    [Theory]
    [InlineData(200, "Analytics upload complete!")]
    [InlineData(500, "HTTP/1.1 500 Internal Server Error")]
    public async Task UploadPostsTheCsvAsJson(int status, string logged)
    {
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint below.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Task<string> received = Task.Run(() => Answer(server, status));
        // DefaultProxy is process-wide, so it is restored in finally. Through the proxy, the
        // request line carries the absolute URI, which the StartsWith check relies on.
        IWebProxy proxy = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        try
        {
            GameObject root = Scene.Root("Upload");
            AnalyticsProcessor processor = Scene.Add<AnalyticsProcessor>("Processor", root.transform);
            root.SetActive(true);
            processor.PostData("a,b");
            // Up to 500 frames 10 ms apart (about 5 s), stopping as soon as the expected message
            // appears.
            for (int i = 0; i < 500 && !Output.Contains(logged); i++)
            {
                EngineHost.RunFrame();
                Thread.Sleep(10);
            }
            string request = await received;
            Assert.StartsWith("POST http://analytics.example/collect/analytics.php", request);
            Assert.Contains("Content-Type: application/json", request);
            Assert.EndsWith("\r\n\r\n{\"csvString\":\"a,b\"}", request);
            Assert.Contains(logged, Output);
            // For the failure case, the status shows on the first logged line.
            if (status == 500) Assert.Contains("500", Output.Split('\n')[0]);
        }
        finally
        {
            HttpClient.DefaultProxy = proxy;
            server.Stop();
        }
    }

    /// <summary>
    /// Returns the raw request text and answers with the given status and an empty body.
    /// </summary>
    static string Answer(TcpListener server, int status)
    {
        using (TcpClient client = server.AcceptTcpClient())
        {
            NetworkStream stream = client.GetStream();
            StringBuilder request = new StringBuilder();
            byte[] buffer = new byte[4096];
            // Reads until the header terminator has arrived and the text ends with the JSON body's
            // closing brace. A read of 0 means the client closed the connection.
            while (!request.ToString().Contains("\r\n\r\n") || !request.ToString().EndsWith("}"))
            {
                int n = stream.Read(buffer, 0, buffer.Length);
                if (n == 0) break;
                request.Append(Encoding.UTF8.GetString(buffer, 0, n));
            }
            // Content-Length 0 together with Connection: close lets the client finish without
            // waiting for more bytes.
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Internal Server Error") + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
            stream.Write(answer, 0, answer.Length);
            return request.ToString();
        }
    }
}
