/*
 * Builds the projection page's view model and fetches the projection report from the "Proyeccion"
 * endpoint. GetModel fills the client list through ClienteHelper. ObtenerReporte posts the search
 * parameters and returns the service's JSON text to the browser as a ContentResult. Unlike the
 * other helpers, this one logs failures and then rethrows them instead of returning a fallback.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using System.Configuration;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Proyeccion.FrontEnd.Models;
using System.ComponentModel.DataAnnotations;

namespace Proyeccion.FrontEnd.Clases.Helpers
{
    public class ProyeccionHelper
    {
        readonly ClienteHelper _clienteHelper = new ClienteHelper();
        readonly string _baseUrl = ConfigurationManager.AppSettings["webAddressServicio"] + "Proyeccion";
        readonly JavaScriptSerializer _oJs = new JavaScriptSerializer();

        public ProyeccionViewModel GetModel()
        {
            var vm = new ProyeccionViewModel();
            vm.ListaClientes = _clienteHelper.ObtenerTodos();
            return vm;
        }

        /// <summary>
        /// The body is read whatever the status code is. Parsing it into a List of ProyeccionDTO
        /// throws on text that is not valid JSON of that shape. The response content is the
        /// original string, unchanged, marked as application/json.
        /// </summary>
        public ContentResult ObtenerReporte(ParametrosBusqueda parametros)
        {
            try
            {
                using HttpClient http = new HttpClient();
                using var response = http.PostAsJsonAsync(_baseUrl, parametros).Result;
                var result = response.Content.ReadAsStringAsync().Result;
                var oResponse = _oJs.Deserialize<List<ProyeccionDTO>>(result);

                ContentResult oResult = new ContentResult()
                {
                    Content = result,
                    ContentType = "application/json"
                };

                return oResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

    }


    /// <summary>
    /// Describes one report row per product, year and month. The Reales properties pair with the
    /// unsuffixed ones and reuse their display labels.
    /// </summary>
    public class ProyeccionDTO
    {
        [Display(Name = "Producto")]
        public string Producto { get; set; }
        [Display(Name = "Año")]
        public int Anio { get; set; }
        [Display(Name = "Mes")]
        public string Mes { get; set; }
        [Display(Name = "Cajas")]
        public int Cajas { get; set; }
        [Display(Name = "Unidades")]
        public int Unidades { get; set; }
        [Display(Name = "Totales Unidades")]
        public int UnidadesTotales { get; set; }
        [Display(Name = "Cajas")]
        public int CajasReales { get; set; }
        [Display(Name = "Unidades")]
        public int UnidadesReales { get; set; }
        [Display(Name = "Total Unidades")]
        public int UnidadesRealesTotales { get; set; }
    }
}
