using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace BLL.Security.Example
{
    /// <summary>
    /// Prints as JSON a user's menu, pages and roles, and with a company account also the user's
    /// view under it: dotnet run --project example -- USUARIO [EMPRESA]
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            getMenuAngular menu = new getMenuAngular();
            string usuario = args[0];

            var salida = new Dictionary<string, object>
            {
                ["getOpciones"] = menu.getOpciones(usuario),
                ["getUrlxRoles"] = menu.getUrlxRoles(usuario),
                ["getRoles"] = menu.getRoles(usuario)
            };
            if (args.Length > 1)
            {
                salida["getOpcionesXEmpresa"] = menu.getOpcionesXEmpresa(usuario, args[1]);
                salida["getUrlxRolesEmpresa"] = menu.getUrlxRolesEmpresa(usuario, args[1]);
            }

            Console.WriteLine(JsonSerializer.Serialize(salida, new JsonSerializerOptions
            {
                WriteIndented = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            }));
        }
    }
}
