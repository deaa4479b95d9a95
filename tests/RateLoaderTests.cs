/*
 * Runs an HttpListener on a free loopback port and answers each request from a queue on a
 * background thread, counting the requests. The tests then check RZ_RateLoader.Run and the
 * PlayerPrefs it writes. It stores the JSON settings, retries bad answers, ignores a second Run
 * while one is active, stops after five retries, and removes its game object when done. It also
 * keeps a stored firstRate of 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// J11: the remote rate and ads settings, fetched from a server of the test's own on 127.0.0.1.
public class RateLoaderTests : IDisposable
{
    /// <summary>
    /// Booleans and 0/1 numbers are stored as ints, and the "cross" array is split into crossInt_0
    /// and crossInt_1.
    /// </summary>
    const string Settings = "{\"PersNum\":3,\"SecondsBeforeAds\":45.5,\"isCatShow\":1,\"isBtnAdsShow\":0,\"firstRate\":2," +
                            "\"RateThisApp\":true,\"ZeroRateAppMenu\":false,\"ChanceToView\":30,\"cross\":[7,9]}";
    readonly HttpListener server = new HttpListener();
    readonly Queue<string> answers = new Queue<string>();
    readonly string url;
    int requests;

    public RateLoaderTests()
    {
        Host.Reset();
        // Port 0 lets the OS choose a free port; the probe is stopped so the HttpListener can take
        // that number.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = $"http://127.0.0.1:{port}/rate.json";
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (server.IsListening)
        {
            HttpListenerContext context;
            try { context = server.GetContext(); }
            catch (Exception) { return; }
            string answer;
            lock (answers)
                answer = answers.Count > 1 ? answers.Dequeue() : answers.Peek();
            // Interlocked is used because the count is raised on the server thread and read on the
            // test thread.
            Interlocked.Increment(ref requests);
            // A null answer gives status 500 with an empty body.
            context.Response.StatusCode = answer == null ? 500 : 200;
            var body = Encoding.UTF8.GetBytes(answer ?? "");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        // Close stops the listener; the pending GetContext then throws, and Serve returns.
        server.Close();
    }

    // Serves the answers in turn (the last one repeats; null answers 500), runs the loader, plays a second.
    void Load(params string[] served)
    {
        foreach (var answer in served)
            answers.Enqueue(answer);
        RZ_RateLoader.Run(url);
        Host.Run(1f);
    }

    [Fact]
    public void RunStoresTheSettings()
    {
        Load(Settings);
        Assert.Equal(1, requests);
        Assert.Equal(new[] { 3, 1, 0, 2, 1, 0, 30, 7, 9 }, new[] { "PersNum", "IsCatShow", "IsBtnAdsShow", "firstRate", "RateThisApp",
            "ZeroRateAppMenu", "ChanceToView", "crossInt_0", "crossInt_1" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(45.5f, PlayerPrefs.GetFloat("SecondsBeforeAds"));
        Assert.Null(GameObject.Find("RZ_RateLoader"));
    }

    [Fact]
    public void BadAnswersAreRetriedAndASecondRunWaits()
    {
        // The three answers are HTML, a 500 and the settings. In the first second there is one
        // request, and the second Run adds none. After 10 more seconds there are three requests
        // and the settings are stored.
        Load("<html>busy</html>", null, Settings);
        RZ_RateLoader.Run(url);
        Host.Run(1f);
        Assert.Equal(1, requests);
        Assert.False(PlayerPrefs.HasKey("PersNum"));

        Host.Run(10f);
        Assert.Equal(3, requests);
        Assert.Equal(3, PlayerPrefs.GetInt("PersNum"));
        Assert.Null(GameObject.Find("RZ_RateLoader"));
    }

    [Fact]
    public void GivesUpAfterFiveRetries()
    {
        // "[1,2]" never yields the settings. Over 39 s, the first request plus five retries make
        // six requests and the object is removed. A fresh Run then makes a seventh request, and
        // the last 40 s lets that run finish.
        Load("[1,2]");
        Host.Run(39f);
        Assert.Equal(6, requests);
        Assert.Null(GameObject.Find("RZ_RateLoader"));

        RZ_RateLoader.Run(url);
        Host.Run(1f);
        Assert.Equal(7, requests);
        Host.Run(40f);
    }

    // A stored 0 keeps firstRate at 0; otherwise the remote value replaces it (-1: none stored).
    [Theory]
    [InlineData(-1, 2)]
    [InlineData(5, 2)]
    [InlineData(0, 0)]
    public void FirstRateIsKeptOnceZero(int stored, int expected)
    {
        if (stored >= 0)
            PlayerPrefs.SetInt("firstRate", stored);
        Load(Settings);
        Assert.Equal(expected, PlayerPrefs.GetInt("firstRate"));
    }
}
