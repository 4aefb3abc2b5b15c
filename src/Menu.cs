/*
 * Holds one menu option: identifiers, display text, position, link target and the role string that
 * RepMenu and getMenuAngular match against, with SubMenu nesting child options under a parent.
 */
using System.Collections.Generic;
using System.Security.Policy;

namespace BLL.Security
{
    public class Menu
    {

        public string MenuId { get; set; }
        public string Titulo { get; set; }
        public string Descripcion { get; set; }
        public string PadreId { get; set; }
        public int Posicion { get; set; }
        public string Icono { get; set; }
        public int Habilitado { get; set; }

        public string Url { get; set; }
        public string Modulo { get; set; }

        public string Target { get; set; }
        public string Roles { get; set; }
        public List<Menu> SubMenu { get; set; }
    }
}
