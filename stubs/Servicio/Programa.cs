// Stand-in for the back-end REST service that the helpers call, which cannot be had here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Proyeccion.FrontEnd.Clases.Helpers;
using Proyeccion.FrontEnd.Models;

namespace Proyeccion.Servicio
{
    public class Programa
    {
        static readonly List<ProductoModel> _productos = new List<ProductoModel>();
        static readonly List<VentaDTO> _ventas = new List<VentaDTO>();
        static List<ClienteModel> _clientes;
        static int _ultimoId;

        static void Main(string[] args)
        {
            Iniciar(args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Iniciar(string prefijo)
        {
            _clientes = JsonConvert.DeserializeObject<List<ClienteModel>>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "clientes.json")));
            var listener = new HttpListener();
            listener.Prefixes.Add(prefijo);
            listener.Start();
            var raiz = new Uri(prefijo).AbsolutePath.Length;
            new Thread(() => { while (true) Atender(listener.GetContext(), raiz); }) { IsBackground = true }.Start();
        }

        static void Atender(HttpListenerContext ctx, int raiz)
        {
            var respuesta = ctx.Response;
            try
            {
                var ruta = ctx.Request.Url.AbsolutePath.Substring(raiz).Split('/');
                var cuerpo = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                var id = ruta.Length > 1 ? int.Parse(ruta[1]) : 0;
                var producto = JsonConvert.DeserializeObject<ProductoModel>(cuerpo);
                object resultado = null;
                switch (ctx.Request.HttpMethod + " " + ruta[0])
                {
                    case "GET Cliente":
                        resultado = _clientes;
                        break;
                    case "GET Producto":
                        resultado = ruta.Length > 1 ? (object)_productos.Find(p => p.IdProducto == id) : _productos;
                        break;
                    case "POST Producto":
                        producto.IdProducto = ++_ultimoId;
                        _productos.Add(producto);
                        resultado = producto;
                        break;
                    case "PUT Producto":
                        var indice = _productos.FindIndex(p => p.IdProducto == producto.IdProducto);
                        if (indice >= 0) resultado = _productos[indice] = producto;
                        break;
                    case "DELETE Producto":
                        if (_productos.RemoveAll(p => p.IdProducto == id) > 0) resultado = id;
                        break;
                    case "POST Venta":
                        var venta = JsonConvert.DeserializeObject<VentaDTO>(cuerpo);
                        _ventas.Add(venta);
                        resultado = venta;
                        break;
                    case "POST Proyeccion":
                        resultado = Proyectar(JsonConvert.DeserializeObject<ParametrosBusqueda>(cuerpo));
                        break;
                }
                respuesta.StatusCode = resultado == null ? 404 : 200;
                respuesta.ContentType = "application/json";
                using (var escritor = new StreamWriter(respuesta.OutputStream))
                    escritor.Write(JsonConvert.SerializeObject(resultado));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                respuesta.StatusCode = 500;
                respuesta.Close();
            }
        }

        static List<ProyeccionDTO> Proyectar(ParametrosBusqueda parametros)
        {
            var reporte = new List<ProyeccionDTO>();
            foreach (var producto in _productos)
                for (var mes = 1; mes <= 12; mes++)
                {
                    Func<int, List<VentaDetalleDTO>> detalles = anio => _ventas.Where(v => v.IdCliente == parametros.IdCliente).SelectMany(v => v.VentaDetalles)
                        .Where(d => d.IdProducto == producto.IdProducto && d.FechaVenta.Year == anio && d.FechaVenta.Month == mes).ToList();
                    var proyectados = detalles(parametros.Anio - 1);
                    var reales = detalles(parametros.Anio);
                    var fila = new ProyeccionDTO
                    {
                        Producto = producto.Nombre,
                        Anio = parametros.Anio,
                        Mes = new CultureInfo("es-ES").DateTimeFormat.GetMonthName(mes),
                        Cajas = proyectados.Sum(d => d.CajaCantidad),
                        Unidades = proyectados.Sum(d => d.UnidadesCantidad),
                        CajasReales = reales.Sum(d => d.CajaCantidad),
                        UnidadesReales = reales.Sum(d => d.UnidadesCantidad)
                    };
                    fila.UnidadesTotales = fila.Cajas * producto.UnidadesPorCaja + fila.Unidades;
                    fila.UnidadesRealesTotales = fila.CajasReales * producto.UnidadesPorCaja + fila.UnidadesReales;
                    if (fila.Cajas != 0 || fila.Unidades != 0 || fila.CajasReales != 0 || fila.UnidadesReales != 0)
                        reporte.Add(fila);
                }
            return reporte;
        }
    }
}
