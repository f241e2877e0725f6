/*
 * Sends collected form fields as a URL-encoded HTTP POST and returns either the response body or
 * an error text, with ok telling the two apart. Fields are gathered with Add before Post is
 * called.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Collections.Generic;

using FenbeFen.Properties;

namespace FenbeFen
{
 public class PostSubmitter
 {
  private string m_Url;
  private Dictionary<string, string> m_Values =
    new Dictionary<string, string>();
  
  public void Add(string feld, string wert)
  {
   // A repeated field name replaces the earlier value.
   m_Values[feld] = wert;
  }

  public PostSubmitter(string url)
  {
   m_Url = url;
  }

  public string Post(ref bool ok)
  {
   StringBuilder param = new StringBuilder();
   ok = false;
   
   foreach (KeyValuePair<string, string> kvp in m_Values)
   {
    // Only values are URL-encoded and keys are written as given; for example, Add("name", "a b")
    // yields name=a+b.
    if (param.Length != 0) param.Append("&");
    param.Append(kvp.Key);
    param.Append("=");
    param.Append(HttpUtility.UrlEncode(kvp.Value));
   }

   string p = param.ToString();
   
   HttpWebRequest request = WebRequest.Create(m_Url) as HttpWebRequest;
   request.Method = "POST";
   request.ContentType = "application/x-www-form-urlencoded";
   request.ContentLength = p.Length;

   request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; WOW64; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; .NET CLR 1.1.4322; InfoPath.2; .NET CLR 3.5.21022; .NET CLR 3.5.30729; .NET CLR 3.0.30618)";
   request.Referer = "http://www.licence-vendor.example/lizenzmail.htm";
   request.Accept = "*/*";
   request.KeepAlive = true;
   // This is a process-wide setting; the body is sent without waiting for a 100-Continue reply.
   ServicePointManager.Expect100Continue = false;

   try
   {
    using (Stream stream = request.GetRequestStream())
    {
     byte[] paramBytes = new UTF8Encoding().GetBytes(p);
     stream.Write(paramBytes, 0, paramBytes.Length);
     stream.Flush();
     stream.Close();
    }
   }
   catch (Exception ex)
   {
    // A failure while writing the body returns the exception text with ok still false.
    return ex.Message;
   }

   string result = string.Empty;
   try
   {
    using (HttpWebResponse response = (request.GetResponse() as HttpWebResponse))
    {
     using (StreamReader reader = new StreamReader(response.GetResponseStream()))
     {
      result = reader.ReadToEnd();
      ok = true;
     }
    }
   }
   catch (WebException webex)
   {
    HttpWebResponse r = (webex.Response as HttpWebResponse);
    // A 404 is reported with the resource message and the response URI; other web errors return
    // their message, and in both cases ok stays false.
    if (r != null && r.StatusCode == HttpStatusCode.NotFound)
     result = string.Format(Resources.WebFormularNotFound, r.ResponseUri);
    else result = webex.Message;
   }

   return result;
  }
 }
}
