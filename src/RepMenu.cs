/*
 * Builds a fixed menu tree in code: the constructor creates an empty LstMenu and fills it with
 * three top-level groups, each with its child options. Every child carries a role string and a
 * Url. getMenuAngular creates a new RepMenu on each call and filters the children by whether the
 * user holds that role, so changes made to one instance's lists do not reach other calls. To add a
 * group, write a builder method like the three below and call it from InicializarModulos.
 */
using System.Collections.Generic;
using System.Security.Policy;

namespace BLL.Security
{
    /// <summary>
    /// Clase para repositorio del Menu de acuerdo a los roles
    /// </summary>
    public class RepMenu
    {
        #region Propiedades
        /// <summary>
        /// Top-level groups, in the order their builder methods run. Each group's SubMenu holds the
        /// options that role filtering works on. Callers overwrite SubMenu on these objects, so an
        /// instance's contents change once it has been filtered.
        /// </summary>
        public List<Menu> LstMenu { get; set; }


        #endregion Propiedades

        #region Constructor
        /// <summary>
        /// LstMenu is complete when the constructor returns; nothing else fills it.
        /// </summary>
        public RepMenu()
        {
            // The list must exist before InicializarModulos runs, because every builder method
            // calls Add on it; swapping these two lines would throw a NullReferenceException.
            this.LstMenu = new List<Menu>();
            InicializarModulos();
        }

        #endregion Constructor

        #region Metodos
        /// <summary>
        /// Fixes the order of the top-level groups: Administración, then Datos Basicos, then
        /// Laboratorio. Every group has Posicion 1, so this call order, not Posicion or MenuId, is
        /// what separates them in LstMenu. Reordering these calls changes the order callers
        /// receive.
        /// </summary>
        private void InicializarModulos()
        {
            this.Administracion01();
            this.DatosBasicos01();
            this.Laboratorio01();
        }

        /// <summary>
        /// Administration group. The top-level Roles equals Modulo, while each child's Roles is the
        /// module code plus a suffix; for example, ADMINEMP plus Usuarios gives ADMINEMPUsuarios.
        /// getMenuAngular checks only the child roles and never tests the parent's Roles. The
        /// parent's PadreId repeats its own MenuId, and the children point back to it with the same
        /// value.
        /// </summary>
        private void Administracion01()
        {
            //------------------------------------------------
            //-----------------Administración --------------
            //------------------------------------------------
            this.LstMenu.Add(new Menu
            {
                MenuId = "04",
                Titulo = "Administraci\u00F3n",
                Descripcion = "Administraci\u00F3n de Empresa",
                Habilitado = 1,
                Icono = "",
                Modulo = "ADMINEMP",
                PadreId = "04",
                Posicion = 1,
                Roles = "ADMINEMP",
                Target = "_self",

                SubMenu = new List<Menu>()
                                {
                                    new Menu(){ MenuId="0401",
                                                Titulo = "Administrar Empresa",
                                                Descripcion = "Se puede realizar la administración de empresa",
                                                Habilitado = 1,
                                                Icono  = "",
                                                Modulo  = "ADMINEMP",
                                                PadreId = "04",
                                                Posicion = 1,
                                                Roles = "ADMINEMPEmpresa",
                                                Target = "_self",
                                                Url = "/administracion/empresa/empresa" }
                                    ,
                                    new Menu(){ MenuId="0402",
                                                Titulo = "Administraci\u00F3n de Usuarios",
                                                Descripcion = "Se puede realizar toda las Asignaciones de Usuarios",
                                                Habilitado = 1,
                                                Icono  = "",
                                                Modulo  = "ADMINEMP",
                                                PadreId = "04",
                                                Posicion = 2,
                                                Roles = "ADMINEMPUsuarios",
                                                Target = "_self",
                                                Url = "/administracion/usuario/usuario" }

                                }
            });

        }

        /// <summary>
        /// Basic data group with three children. Entries 0501 and 0504 have Habilitado 0, yet they
        /// are still added here, and the role filter in getMenuAngular does not look at Habilitado.
        /// Hiding disabled entries therefore depends on whatever reads that field. All three
        /// children share Posicion 1, so their list order is the only order between them.
        /// </summary>
        private void DatosBasicos01()
        {

            //------------------------------------------------
            //-----------------Datos Basicos--------------
            //------------------------------------------------
            this.LstMenu.Add(new Menu
            {
                MenuId = "05",
                Titulo = "Datos Basicos",
                Descripcion = "Se pueden realizar la gestión de Datos Basicos.",
                Habilitado = 1,
                Icono = "",
                Modulo = "DTBS",
                PadreId = "05",
                Posicion = 1,
                Roles = "DTBS",
                Target = "_self",
                SubMenu = new List<Menu>()
                    {
                        new Menu(){ MenuId="0501",
                                                Titulo = "Gesti\u00F3n de Empresas",
                                                Descripcion = "Gestion de Empresas en el sistema",
                                                Habilitado = 0,
                                                Icono  = "",
                                                Modulo  = "DTBS",
                                                PadreId = "05",
                                                Posicion = 1,
                                                Roles = "DTBSEmpresas",
                                                Target = "_self",
                                                Url = "/datosbasicos/empresas/empresas" }
                     ,
                    
                    
                        new Menu(){ MenuId="0503",
                                                Titulo = "Terceros",
                                                Descripcion = "Gesti\u00F3n de Terceros de la empresa",
                                                Habilitado = 1,
                                                Icono  = "",
                                                Modulo  = "DTBS",
                                                PadreId = "05",
                                                Posicion = 1,
                                                Roles = "DTBSTerceros",
                                                Target = "_self",
                                                Url = "/datosbasicos/terceros/terceros" }
                     ,
                     new Menu(){ MenuId="0504",
                                                Titulo = "Registro Terceros",
                                                Descripcion = "Registro Terceros",
                                                Habilitado = 0,
                                                Icono  = "",
                                                Modulo  = "DTBS",
                                                PadreId = "05",
                                                Posicion = 1,
                                                Roles = "DTBSRegistroTerceros",
                                                Target = "_self",
                                                Url = "/datosbasicos/terceros/registro_terceros" }
                    }
            });
        }

        /// <summary>
        /// Laboratory group. Its MenuId 03 is the lowest of the three, but it is added last, so it
        /// sits at the end of LstMenu. Both children have Posicion 1 and differ only by Roles
        /// (LABConvenio and LABPacientes) and Url. These Url values are what getUrlxRoles collects
        /// for a user who holds those roles.
        /// </summary>
        private void Laboratorio01()
        {

            //------------------------------------------------
            //-----------------Laboratorio--------------
            //------------------------------------------------
            this.LstMenu.Add(new Menu
            {
                MenuId = "03",
                Titulo = "Laboratorio",
                Descripcion = "Se pueden realizar consultas de los resultados.",
                Habilitado = 1,
                Icono = "",
                Modulo = "LAB",
                PadreId = "03",
                Posicion = 1,
                Roles = "LAB",
                Target = "_self",

                SubMenu = new List<Menu>()
                                {
                                    new Menu(){ MenuId="0301",
                                                Titulo = "Examenes Convenios",
                                                Descripcion = "Consulta de examemenes de convenio",
                                                Habilitado = 1,
                                                Icono  = "",
                                                Modulo  = "LAB",
                                                PadreId = "03",
                                                Posicion = 1,
                                                Roles = "LABConvenio",
                                                Target = "_self",
                                                Url = "/laboratorio/examenes/convenios" }
                                                ,
                                     new Menu(){ MenuId="0302",
                                                Titulo = "Examenes Pacientes",
                                                Descripcion = "Consulta de examenes de pacientes",
                                                Habilitado = 1,
                                                Icono  = "",
                                                Modulo  = "LAB",
                                                PadreId = "03",
                                                Posicion = 1,
                                                Roles = "LABPacientes",
                                                Target = "_self",
                                                Url = "/laboratorio/examenes/pacientes" }
                                    }
            });
        }


        #endregion Metodos

    }
}
