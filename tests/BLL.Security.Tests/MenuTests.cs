/*
 * Each test seeds users into the Identity tables through Usuario, which runs its statements with
 * Ejecutar, then calls a getMenuAngular method and compares the result with fixed expectations.
 * Every test uses its own user names, and Usuario replaces a user by name, so reruns against the
 * same database start from the same roles. Ids flattens menu trees into one string so whole trees
 * compare in one assertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using Xunit;

namespace BLL.Security.Tests
{
    /// <summary>
    /// Runs each job against the Identity tables of the local PostgreSQL (start-db.sh), with
    /// users and company accounts of the tests' own.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Same variable and fallback as UserStore, so the tests write to the database the code
        /// under test reads.
        /// </summary>
        private static readonly string Conexion =
            Environment.GetEnvironmentVariable("DefaultConnection")
            ?? "Host=localhost;Username=postgres;Password=postgres;Database=security";

        /// <summary>
        /// Puts the Identity user anew with exactly these roles, and returns its name.
        /// </summary>
        private static string Usuario(string nombre, params string[] roles)
        {
            // A fresh Id for every call, so role links are made for this new row only.
            string id = Guid.NewGuid().ToString();
            using (var cn = new NpgsqlConnection(Conexion))
            {
                cn.Open();
                Ejecutar(cn, "DELETE FROM \"AspNetUsers\" WHERE \"UserName\" = @p0", nombre);
                Ejecutar(cn, "INSERT INTO \"AspNetUsers\" (\"Id\", \"UserName\") VALUES (@p0, @p1)", id, nombre);
                foreach (string rol in roles)
                {
                    // The role's Id is its own name; ON CONFLICT DO NOTHING lets tests share a
                    // role and rerun without failing.
                    Ejecutar(cn, "INSERT INTO \"AspNetRoles\" (\"Id\", \"Name\") VALUES (@p0, @p0) ON CONFLICT DO NOTHING", rol);
                    // Links by looking the role Id up by name, so this works whether the role was
                    // inserted just now or already existed.
                    Ejecutar(cn, "INSERT INTO \"AspNetUserRoles\" (\"UserId\", \"RoleId\")"
                        + " SELECT @p0, \"Id\" FROM \"AspNetRoles\" WHERE \"Name\" = @p1", id, rol);
                }
            }
            return nombre;
        }

        private static void Ejecutar(NpgsqlConnection cn, string sql, params string[] valores)
        {
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                // Parameters are named p0, p1... by position, matching @p0, @p1 in the SQL.
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, valores[i]);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sections and their sub-options as "04[0401,0402] 05[] ...".
        /// </summary>
        private static string Ids(List<Menu> menu)
        {
            // A section 05 with sub-options 0501 and 0504 becomes "05[0501,0504]"; one with none
            // becomes "05[]".
            return string.Join(" ", menu.Select(m => m.MenuId + "[" + string.Join(",", m.SubMenu.Select(s => s.MenuId)) + "]"));
        }

        [Fact]
        public void Catalogo()
        {
            var menu = new RepMenu().LstMenu;

            Assert.Equal("04[0401,0402] 05[0501,0503,0504] 03[0301,0302]", Ids(menu));
            Assert.Equal(new[] { "Administraci\u00F3n", "Datos Basicos", "Laboratorio" }, menu.Select(m => m.Titulo));
        }

        [Fact]
        public void GetOpciones_SoloSubopcionesDeSusRoles()
        {
            string usuario = Usuario("test.opciones", "ADMINEMPUsuarios", "DTBSEmpresas", "DTBSRegistroTerceros");

            // Section 03 is expected with no sub-options rather than dropped.
            Assert.Equal("04[0402] 05[0501,0504] 03[]", Ids(new getMenuAngular().getOpciones(usuario)));
        }

        [Fact]
        public void GetOpcionesXEmpresa_LasQueTienenAmbos()
        {
            string usuario = Usuario("test.xempresa.usuario", "ADMINEMPEmpresa", "DTBSTerceros", "LABConvenio");
            string empresa = Usuario("test.xempresa.empresa", "ADMINEMPEmpresa", "ADMINEMPUsuarios", "LABConvenio");

            // The two users share ADMINEMPEmpresa and LABConvenio; DTBSTerceros is the user's
            // alone, so section 05 is expected empty.
            Assert.Equal("04[0401] 05[] 03[0301]", Ids(new getMenuAngular().getOpcionesXEmpresa(usuario, empresa)));
        }

        [Fact]
        public void GetUrlxRoles()
        {
            string usuario = Usuario("test.urls", "LABPacientes", "ADMINEMPEmpresa");

            // The expected order differs from the order the roles were given.
            Assert.Equal(new[] { "/administracion/empresa/empresa", "/laboratorio/examenes/pacientes" },
                new getMenuAngular().getUrlxRoles(usuario));
        }

        [Fact]
        public void GetUrlxRolesEmpresa_LasQueAbrenAmbos()
        {
            string usuario = Usuario("test.urlsempresa.usuario", "ADMINEMPUsuarios", "DTBSTerceros", "LABConvenio");
            string empresa = Usuario("test.urlsempresa.empresa", "DTBSTerceros", "LABConvenio", "LABPacientes");

            // Only DTBSTerceros and LABConvenio are held by both users, hence two URLs.
            Assert.Equal(new[] { "/datosbasicos/terceros/terceros", "/laboratorio/examenes/convenios" },
                new getMenuAngular().getUrlxRolesEmpresa(usuario, empresa));
        }

        [Fact]
        public void GetRoles()
        {
            string usuario = Usuario("test.roles", "LABConvenio", "DTBSTerceros");

            Assert.Equal(new[] { "DTBSTerceros", "LABConvenio" }, new getMenuAngular().getRoles(usuario));
        }

        [Fact]
        public void UsuarioInexistente_Lanza()
        {
            // The name is never inserted, and FindByName returns null for it.
            Assert.Throws<NullReferenceException>(() => new getMenuAngular().getRoles("test.no.existe"));
        }
    }
}
