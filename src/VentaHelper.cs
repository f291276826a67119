/*
 * Turns a client id and detail rows that arrive as strings into a VentaDTO, then posts it once to
 * the "Venta" endpoint. It returns true only for an HTTP 200 response. All parsing happens before
 * the request, so a single bad row stops the whole sale from being sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Configuration;
using System.Web.Script.Serialization;
using Proyeccion.FrontEnd.Models;

namespace Proyeccion.FrontEnd.Clases.Helpers
{
    public class VentaHelper
    {
        readonly string _baseUrl = ConfigurationManager.AppSettings["webAddressServicio"] + "Venta";
        readonly JavaScriptSerializer _oJs = new JavaScriptSerializer();
        public bool VentaInsertar(int idCliente, List<DTOProductosDetalle> listaProductos)
        {
            try
            {
                var oVenta = new VentaDTO {IdCliente = idCliente};
                // A blank box or unit count becomes 0, for example CantidadCajas "" gives 0 and
                // "3" gives 3. IdProducto and FechaVenta must parse, though, and any non-numeric
                // id or unreadable date throws.
                var lstDetalle = listaProductos.Select(elemento => new VentaDetalleDTO()
                {
                    CajaCantidad = string.IsNullOrWhiteSpace(elemento.CantidadCajas) ? 0 : int.Parse(elemento.CantidadCajas),
                    UnidadesCantidad = string.IsNullOrWhiteSpace(elemento.CantidadUnidades) ? 0 : int.Parse(elemento.CantidadUnidades),
                    IdProducto = int.Parse(elemento.IdProducto),
                    FechaVenta = DateTime.Parse(elemento.FechaVenta)
                }).ToList();
                oVenta.VentaDetalles = lstDetalle;
                using HttpClient http = new HttpClient();
                using var response = http.PostAsJsonAsync(_baseUrl, oVenta).Result;
                var result = response.StatusCode;
                return (result == HttpStatusCode.OK);
            }
            catch (Exception)
            {
                // Parse errors and HTTP failures both end here as false, without logging.
                return false;
            }
           
        }
    }
}
