/*
 * Data shapes carried between the controllers, the helpers and the back-end service's JSON. Sale
 * input arrives as DTOProductosDetalle, with every field a string. VentaDTO and VentaDetalleDTO
 * carry the same data with int and DateTime fields.
 */
using System;
using System.Collections.Generic;

namespace Proyeccion.FrontEnd.Models
{
    public class ProductoModel
    {
        public int IdProducto { get; set; }
        public string Nombre { get; set; }
        public int UnidadesPorCaja { get; set; }
    }

    public class ClienteModel
    {
        public int IdCliente { get; set; }
        public string Nombre { get; set; }
    }

    public class ProyeccionViewModel
    {
        public List<ClienteModel> ListaClientes { get; set; }
    }

    public class ParametrosBusqueda
    {
        public int IdCliente { get; set; }
        public int Anio { get; set; }
    }

    public class DTOProductosDetalle
    {
        /// <summary>
        /// These fields are kept as text exactly as posted. The tests send a blank unit count and a
        /// FechaVenta that is not a date here.
        /// </summary>
        public string IdProducto { get; set; }
        public string CantidadCajas { get; set; }
        public string CantidadUnidades { get; set; }
        public string FechaVenta { get; set; }
    }

    public class VentaDTO
    {
        public int IdCliente { get; set; }
        public List<VentaDetalleDTO> VentaDetalles { get; set; }
    }

    public class VentaDetalleDTO
    {
        public int IdProducto { get; set; }
        public int CajaCantidad { get; set; }
        public int UnidadesCantidad { get; set; }
        public DateTime FechaVenta { get; set; }
    }
}
