/*
 * Fetches the current time from the HTTP Date header of a well-known website, chosen at random
 * from three, unless an environment variable names another URL. It returns whether a 200 response
 * arrived, and sets the out value to tick zero on any other status.
 */
using UnityEngine;
using System.Net;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

public class NetworkSTime : MonoBehaviour
{
    static string[] URLs = new string[3]
    { 
        "https://www.google.co.kr", 
        "https://m.naver.com/", 
        "https://m.daum.net/"
   };

    public static bool GetServerTime(out DateTime gettime)
    {
        bool issucess = false;

        // Range with integer bounds excludes the upper bound, so index is 0, 1 or 2.
        int index = UnityEngine.Random.Range(0, URLs.Length);
        // The SERVER_TIME_URL setting, when set, points the request at a time server on this machine.
        string url = Environment.GetEnvironmentVariable("SERVER_TIME_URL") ?? URLs[index];
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = "GET";
        request.Proxy = null;
        // The callback accepts a certificate only when there are no SSL policy errors.
        ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateServerCertificate);

        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        if (response.StatusCode == HttpStatusCode.OK)
        {
            // The Date header is an RFC 1123 string, for example "Mon, 01 Jan 2024 00:00:00 GMT",
            // and it is parsed with the current culture.
            gettime = System.Convert.ToDateTime(response.GetResponseHeader("Date"));

            issucess = true;
        }
        else
        {
            gettime = new DateTime(0);
        }

        response.Close();
        return issucess;
    }

    public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }

}
