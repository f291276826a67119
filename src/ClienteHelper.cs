/*
 * Fetches the client list from the back-end service at the configured address plus "Cliente" and
 * decodes the JSON. Any failure gives an empty list rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Configuration;
using System.Web.Script.Serialization;
using Proyeccion.FrontEnd.Models;

namespace Proyeccion.FrontEnd.Clases.Helpers
{
    public class ClienteHelper
    {
        readonly string _baseUrl = ConfigurationManager.AppSettings["webAddressServicio"] + "Cliente";
        readonly JavaScriptSerializer _oJs = new JavaScriptSerializer();

        public List<ClienteModel> ObtenerTodos()
        {
            try
            {
                using var http = new HttpClient();
                // Result blocks until the reply arrives. A non-success status makes GetStringAsync
                // throw, which lands in the catch.
                var response = http.GetStringAsync(_baseUrl).Result;
                return _oJs.Deserialize<List<ClienteModel>>(response);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new List<ClienteModel>();
            }
        }
    }
}
