using System.Collections.Generic;
using Proyeccion.FrontEnd.Clases.Helpers;
using Proyeccion.FrontEnd.Models;
using Xunit;

namespace Proyeccion.FrontEnd.Tests
{
    public class PruebasTrabajos
    {
        [Fact]
        public void VentaConDatoInvalidoNoSeRegistra()
        {
            var ventaHelper = new VentaHelper();
            Assert.False(ventaHelper.VentaInsertar(1, new List<DTOProductosDetalle> { new DTOProductosDetalle { IdProducto = "x", FechaVenta = "2026-03-15" } }));
            Assert.False(ventaHelper.VentaInsertar(1, new List<DTOProductosDetalle> { new DTOProductosDetalle { IdProducto = "1", FechaVenta = "no" } }));
        }
    }
}
