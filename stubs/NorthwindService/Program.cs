// Stand-in for the Northwind domain service: a small HTTP server answering each GetTable query
// with every row of that table in its data file, in the form that the RIA Services client reads.
namespace NorthwindService
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Xml.Linq;

    public static class Program
    {
        private static readonly XNamespace DomainServices = "DomainServices";

        /// <summary>
        /// Usage: NorthwindService http://127.0.0.1:PORT/ data-file.xml
        /// </summary>
        public static void Main(string[] args)
        {
            Start(args[0], args[1]);
            Console.WriteLine("serving " + args[1] + " at " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix, string dataFile)
        {
            XElement data = XElement.Load(dataFile);
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        Answer(listener.GetContext(), data);
                    }
                    catch (HttpListenerException)
                    {
                        // The listener was stopped.
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, XElement data)
        {
            string query = context.Request.Url.Segments.Last();
            XElement table = query.StartsWith("Get") ? data.Element(data.Name.Namespace + query.Substring(3)) : null;
            XElement answer;
            if (table == null)
            {
                context.Response.StatusCode = 500;
                answer = new XElement(
                    DomainServices + "DomainServiceFault",
                    new XElement(DomainServices + "ErrorCode", 404),
                    new XElement(DomainServices + "ErrorMessage", "The domain service has no query " + query + "."));
            }
            else
            {
                // A row's columns are its attributes; the client reads them as elements in
                // ordinal order of their names.
                answer = new XElement(
                    DomainServices + "QueryResult",
                    new XElement(DomainServices + "RootResults", table.Elements().Select(row => new XElement(
                        row.Name,
                        row.Attributes().OrderBy(a => a.Name.LocalName, StringComparer.Ordinal).Select(a => new XElement(row.Name.Namespace + a.Name.LocalName, a.Value))))));
            }
            using (context.Response)
            {
                answer.Save(context.Response.OutputStream);
            }
        }
    }
}
