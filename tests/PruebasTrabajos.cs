/*
 * Runs the controllers end to end against the in-process service in Programa, which the Servicio
 * fixture starts at the configured address. Actions are called directly, and their JSON payload is
 * unwrapped with Dato. All tests share that one service and its in-memory data. For that reason,
 * every test except the invalid-date one avoids fixed product ids and finds products by names of
 * its own.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Web.Mvc;
using Newtonsoft.Json;
using Proyeccion.FrontEnd.Clases.Helpers;
using Proyeccion.FrontEnd.Controllers;
using Proyeccion.FrontEnd.Models;
using Xunit;

namespace Proyeccion.FrontEnd.Tests
{
    public class Servicio
    {
        public Servicio()
        {
            // xUnit builds this fixture once for the class, so the listener is bound only once.
            // The helpers read the same setting, so their calls reach this listener.
            Proyeccion.Servicio.Programa.Iniciar(ConfigurationManager.AppSettings["webAddressServicio"]);
        }
    }

    public class PruebasTrabajos : IClassFixture<Servicio>
    {
        readonly ProductoController _producto = new ProductoController();
        readonly ProyeccionController _proyeccion = new ProyeccionController();
        readonly VentaController _venta = new VentaController();

        static object Dato(ActionResult resultado)
        {
            // The cast throws if an action returns anything other than a JsonResult, and that
            // fails the test.
            return ((JsonResult)resultado).Data;
        }

        ProductoModel Crear(string nombre)
        {
            Assert.Equal(true, Dato(_producto.Crear(new ProductoModel { Nombre = nombre, UnidadesPorCaja = 12 })));
            // Crear reports only true or false, so the new product is found by listing all
            // products and taking the last one with this name.
            return ((List<ProductoModel>)Dato(_producto.Index())).FindLast(p => p.Nombre == nombre);
        }

        object Vender(int idProducto, string cajas, string unidades, string fecha)
        {
            var detalle = new DTOProductosDetalle { IdProducto = idProducto.ToString(), CantidadCajas = cajas, CantidadUnidades = unidades, FechaVenta = fecha };
            // Every sale goes to client 2, the client that the report test queries.
            return Dato(_venta.Insertar(2, new List<DTOProductosDetalle> { detalle }));
        }

        [Fact]
        public void CrearYListarProductos()
        {
            Assert.NotNull(Crear("Agua"));
        }

        [Fact]
        public void DetalleYEdicionDeProducto()
        {
            var producto = Crear("Te");
            producto.Nombre = "Te verde";
            Assert.Equal(true, Dato(_producto.Editar(producto)));
            Assert.Equal("Te verde", ((ProductoModel)Dato(_producto.Detalle(producto.IdProducto))).Nombre);
        }

        [Fact]
        public void ProductoEliminadoYaNoEsta()
        {
            var producto = Crear("Cafe");
            Assert.Equal(true, Dato(_producto.Eliminar(producto.IdProducto)));
            // A removed id still gives a product object, with IdProducto left at 0, rather than
            // null.
            Assert.Equal(0, ((ProductoModel)Dato(_producto.Detalle(producto.IdProducto))).IdProducto);
            Assert.Equal(false, Dato(_producto.Editar(producto)));
            Assert.Equal(false, Dato(_producto.Eliminar(producto.IdProducto)));
        }

        [Fact]
        public void ClientesDeLaProyeccion()
        {
            Assert.NotEmpty(((ProyeccionViewModel)Dato(_proyeccion.Index())).ListaClientes);
        }

        [Fact]
        public void ReporteDeVentasDeDosAnios()
        {
            var producto = Crear("Leche");
            // This sale falls in the year before the report year, so it feeds the projected
            // columns; its blank unit count is expected to count as 0.
            Assert.Equal(true, Vender(producto.IdProducto, "2", " ", "2025-03-10"));
            Assert.Equal(true, Vender(producto.IdProducto, "1", "5", "2026-03-20"));
            var reporte = (ContentResult)_proyeccion.ObtenerReporte(new ParametrosBusqueda { IdCliente = 2, Anio = 2026 });
            var fila = JsonConvert.DeserializeObject<List<ProyeccionDTO>>(reporte.Content).Find(f => f.Producto == "Leche" && f.Mes == "marzo");
            // Projected total is 2 boxes × 12 + 0 = 24. Real total, from the report-year sale, is
            // 1 × 12 + 5 = 17.
            Assert.Equal(new[] { 2, 0, 24, 1, 5, 17 }, new[] { fila.Cajas, fila.Unidades, fila.UnidadesTotales, fila.CajasReales, fila.UnidadesReales, fila.UnidadesRealesTotales });
        }

        [Fact]
        public void VentaConDatoInvalidoNoSeRegistra()
        {
            // An unparseable date makes the whole sale be reported as not stored.
            Assert.Equal(false, Vender(1, "1", "1", "no es fecha"));
        }
    }
}
