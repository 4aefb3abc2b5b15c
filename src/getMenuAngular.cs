/*
 * Turns the menu tree from RepMenu into per-user results through ASP.NET Identity. getOpciones and
 * getUrlxRoles look up an account by name, keep only the child options whose Roles the account
 * holds, and return either the options or their Urls. The two Empresa methods run the same lookup
 * for both arguments and keep only what the two results share. getRoles returns the account's role
 * names.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity;

namespace BLL.Security
{
    public class getMenuAngular
    {
        /// <summary>
        /// Uses the second account's groups as the frame. Under each group it keeps the first
        /// account's child objects whose Roles string matches one of the frame's children, and a
        /// group with no match stays with an empty SubMenu. For example, frame children
        /// DTBSTerceros and DTBSEmpresas with a user holding only DTBSTerceros yield one child.
        /// </summary>
        public List<Menu> getOpcionesXEmpresa(string usuario, string idEmpresa)
        {
            List<Menu> lstMenu = new List<Menu>();

            List<Menu> lstResponder = getOpciones(usuario);
            List<Menu> lstEmpresa = getOpciones(idEmpresa);


            foreach (Menu menu in lstEmpresa)
            {
                Menu op = new Menu();

                op.MenuId = menu.MenuId;
                op.Titulo = menu.Titulo;
                op.Descripcion = menu.Descripcion;
                op.PadreId = menu.PadreId;
                op.Posicion = menu.Posicion;
                op.Icono = menu.Icono;
                op.Habilitado = menu.Habilitado;
                op.Url = menu.Url;
                op.Modulo = menu.Modulo;
                op.Target = menu.Target;
                op.Roles = menu.Roles;
                // A new list, so the copied group starts empty and its children come only from the
                // matches below.
                op.SubMenu = new List<Menu>();

                foreach (Menu _menujs in menu.SubMenu)
                {
                    foreach (Menu _menunegocio in lstResponder)
                    {
                        foreach (Menu _menunegocioSub in _menunegocio.SubMenu)
                        {
                            if (_menujs.Roles == _menunegocioSub.Roles)
                                op.SubMenu.Add(_menunegocioSub);
                        }
                    }
                }

                lstMenu.Add(op);
            }

            return lstMenu;
        }

        public List<Menu> getOpciones(string usuario)
        {
            //Seleccionar el rep menu del negocio
            using var userStore = new UserStore<IdentityUser>();
            using var userMgr = new UserManager<IdentityUser>(userStore);
            var user = userMgr.FindByName(usuario);

            List<Menu> lstResponder;

            RepMenu wsMenu = new RepMenu();
            //Seleccionar todas las opciones de menu del negocio;
            lstResponder = wsMenu.LstMenu.ToList();

            //Seleccionar SubMenus validos
            foreach (Menu _menu in lstResponder)
            {
                // Overwrites SubMenu on the objects of this call's own RepMenu, so other calls are
                // not affected. IsInRole runs once per child option.
                _menu.SubMenu = _menu.SubMenu.Where(t => userMgr.IsInRole(user.Id, t.Roles)).ToList();
            }

            return lstResponder;
        }

        /// <summary>
        /// Keeps the Urls present in both lists, in the order of the second account's list. A Url
        /// repeated in either list is added once per matching pair.
        /// </summary>
        public List<string> getUrlxRolesEmpresa(string usuario, string idEmpresa)
        {
            List<string> lstMenu = new List<string>();

            List<string> lstResponder = getUrlxRoles(usuario);
            List<string> lstEmpresa = getUrlxRoles(idEmpresa);


            foreach (string url in lstEmpresa)
            {
                foreach (string _url in lstResponder)
                {
                    if (url == _url)
                        lstMenu.Add(_url);
                }
            }

            return lstMenu;
        }

        public List<string> getUrlxRoles(string usuario)
        {
            //Seleccionar el rep menu del negocio
            using var userStore = new UserStore<IdentityUser>();
            using var userMgr = new UserManager<IdentityUser>(userStore);
            var user = userMgr.FindByName(usuario);

            List<Menu> lstRMenu;

            RepMenu wsMenu = new RepMenu();
            //Seleccionar todas las opciones de menu del negocio;
            lstRMenu = wsMenu.LstMenu.ToList();

            var lstResponder = new List<string>();

            //Seleccionar SubMenus validos
            foreach (Menu _menu in lstRMenu)
            {
                _menu.SubMenu = _menu.SubMenu.Where(t => userMgr.IsInRole(user.Id, t.Roles)).ToList();
                foreach (Menu _menuSub in _menu.SubMenu)
                {
                    lstResponder.Add(_menuSub.Url);
                }
            }

            return lstResponder;
        }

        public List<string> getRoles(string usuario)
        {
            using var userStore = new UserStore<IdentityUser>();
            using var userMgr = new UserManager<IdentityUser>(userStore);
            var user = userMgr.FindByName(usuario);

            // Returns every role name the store holds for the account, not only the roles used by
            // menu entries.
            var lstResponder = userMgr.GetRoles(user.Id).ToList();

            return lstResponder;
        }
    }
}
