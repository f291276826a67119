/*
 * Exposes the product, projection and sale helpers as HTTP actions. Each action hands its bound
 * arguments to a helper that the controller creates for itself, and returns the helper's result
 * wrapped as JSON. The one exception is ObtenerReporte, which returns the helper's ActionResult as
 * is.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Proyeccion.FrontEnd.Clases.Helpers;
using Proyeccion.FrontEnd.Models;

namespace Proyeccion.FrontEnd.Controllers
{
    public class ProductoController : Controller
    {
        readonly ProductoHelper _productoHelper = new ProductoHelper();

        public ActionResult Index()
        {
            // AllowGet is needed here because JsonResult refuses GET requests by default. The POST
            // actions below keep that default.
            return Json(_productoHelper.ObtenerTodos(), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Detalle(int id)
        {
            return Json(_productoHelper.ObtenerPorId(id), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult Crear(ProductoModel producto)
        {
            return Json(_productoHelper.ProductoCrear(producto));
        }

        [HttpPost]
        public ActionResult Editar(ProductoModel producto)
        {
            return Json(_productoHelper.ProductoEditar(producto));
        }

        [HttpPost]
        public ActionResult Eliminar(int id)
        {
            return Json(_productoHelper.ProductoEliminar(id));
        }
    }

    public class ProyeccionController : Controller
    {
        readonly ProyeccionHelper _proyeccionHelper = new ProyeccionHelper();

        public ActionResult Index()
        {
            return Json(_proyeccionHelper.GetModel(), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ObtenerReporte(ParametrosBusqueda parametros)
        {
            // The helper builds the whole response, so its result type and content type are set
            // there, not by this controller.
            return _proyeccionHelper.ObtenerReporte(parametros);
        }
    }

    public class VentaController : Controller
    {
        readonly VentaHelper _ventaHelper = new VentaHelper();

        [HttpPost]
        public ActionResult Insertar(int idCliente, List<DTOProductosDetalle> listaProductos)
        {
            return Json(_ventaHelper.VentaInsertar(idCliente, listaProductos));
        }
    }
}
