/*
 * Wraps the "Producto" endpoint of the configured service with list, read-by-id, create, update
 * and delete calls. Each method makes its own HttpClient, blocks on the async call with .Result,
 * and catches every exception so that it returns a fallback instead of throwing: an empty list, a
 * new empty model, or false. Reads are parsed with the shared JavaScriptSerializer, and writes
 * send the model as JSON. Because of this, callers cannot tell a service failure apart from an
 * empty result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Configuration;
using System.Web.Script.Serialization;
using Proyeccion.FrontEnd.Models;
namespace Proyeccion.FrontEnd.Clases.Helpers
{
    public class ProductoHelper
    {
        /// <summary>
        /// The address is the setting plus "Producto" with no separator, so the setting has to end
        /// with a slash. If the key is missing, the address is just "Producto".
        /// </summary>
        readonly string _baseUrl = ConfigurationManager.AppSettings["webAddressServicio"] + "Producto";
        readonly JavaScriptSerializer _oJs = new JavaScriptSerializer();

        /// <summary>
        /// A non-success status makes GetStringAsync throw. That failure, like any other, is
        /// written to the console and answered with an empty list.
        /// </summary>
        public List<ProductoModel> ObtenerTodos()
        {
            try
            {
                using var http = new HttpClient();
                var response = http.GetStringAsync(_baseUrl).Result;
                var oResponse = _oJs.Deserialize<List<ProductoModel>>(response);
                return oResponse;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                var oResponse = new List<ProductoModel>();
                return oResponse;
            }
        }

        /// <summary>
        /// Success depends on the returned body rather than the status code. A returned IdProducto
        /// of 15 gives true, and 0 gives false. A body that cannot be read as a product throws, and
        /// the method then returns false.
        /// </summary>
        public bool ProductoCrear(ProductoModel producto)
        {
            try
            {
                using HttpClient http = new HttpClient();
                using var response = http.PostAsJsonAsync(_baseUrl, producto).Result;
                var result = response.Content.ReadAsAsync<ProductoModel>().Result;
                return result.IdProducto != 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }
        public ProductoModel ObtenerPorId(int id)
        {
            try
            {
                using HttpClient http = new HttpClient();
                // The id is appended as a path segment, so id 7 requests ".../Producto/7".
                var response = http.GetStringAsync(_baseUrl + "/" + id).Result;
                var oProducto = _oJs.Deserialize<ProductoModel>(response);
                return oProducto;
            }
            catch (Exception)
            {
                // A failure returns a blank ProductoModel, not null, and is not logged, so callers
                // have to inspect its fields to detect it.
                var oProductoNew = new ProductoModel();
                return oProductoNew;
            }
        }

        public bool ProductoEliminar(int id)
        {
            try
            {
                using HttpClient http = new HttpClient();
                using var response = http.DeleteAsync(_baseUrl + "/" + id).Result;
                var result = response.StatusCode;
                // Only exactly 200 counts as deleted, so a 204 No Content response returns false.
                return (result == HttpStatusCode.OK);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool ProductoEditar(ProductoModel producto)
        {
            try
            {
                using HttpClient http = new HttpClient();
                // The PUT goes to the base address without an id, so the id travels only inside
                // the serialized product.
                using var response = http.PutAsJsonAsync(_baseUrl, producto).Result;
                var result = response.StatusCode;
                return (result == HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }
    }
}
