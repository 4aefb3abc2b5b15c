// Stand-in for ASP.NET Identity 2 (packages Microsoft.AspNet.Identity.Core and
// Microsoft.AspNet.Identity.EntityFramework), which NuGet does not serve here. It holds only the
// members that BLL.Security calls, and reads Identity's own tables (AspNetUsers, AspNetRoles,
// AspNetUserRoles, see schema.sql) in PostgreSQL through Npgsql.
using System;
using System.Collections.Generic;
using Microsoft.AspNet.Identity.EntityFramework;
using Npgsql;

namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUser
    {
        public string Id { get; set; }
    }

    public class UserStore<TUser> : IDisposable where TUser : IdentityUser, new()
    {
        /// <summary>
        /// The setting DefaultConnection: the environment variable of that name, else the local
        /// database that start-db.sh prepares.
        /// </summary>
        internal string ConnectionString { get; } =
            Environment.GetEnvironmentVariable("DefaultConnection")
            ?? "Host=localhost;Username=postgres;Password=postgres;Database=security";

        /// <summary>
        /// Holds nothing to release: each query opens and closes its own connection.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace Microsoft.AspNet.Identity
{
    public class UserManager<TUser> : IDisposable where TUser : IdentityUser, new()
    {
        /// <summary>
        /// The names of the roles that the user @p0 holds.
        /// </summary>
        private const string RolesSql = "SELECT r.\"Name\" FROM \"AspNetUserRoles\" ur"
            + " JOIN \"AspNetRoles\" r ON r.\"Id\" = ur.\"RoleId\" WHERE ur.\"UserId\" = @p0";

        private readonly UserStore<TUser> store;

        public UserManager(UserStore<TUser> store)
        {
            this.store = store;
        }

        /// <summary>
        /// The user with exactly this name, or null when there is none.
        /// </summary>
        public TUser FindByName(string userName)
        {
            var ids = Query("SELECT \"Id\" FROM \"AspNetUsers\" WHERE \"UserName\" = @p0", userName);
            return ids.Count == 0 ? null : new TUser { Id = ids[0] };
        }

        public bool IsInRole(string userId, string role)
        {
            return Query(RolesSql + " AND r.\"Name\" = @p1", userId, role).Count > 0;
        }

        public IList<string> GetRoles(string userId)
        {
            return Query(RolesSql + " ORDER BY r.\"Name\"", userId);
        }

        /// <summary>
        /// Runs a query with the values as parameters @p0, @p1..., and returns its first column.
        /// </summary>
        private List<string> Query(string sql, params string[] values)
        {
            var lst = new List<string>();
            using (var cn = new NpgsqlConnection(store.ConnectionString))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                cn.Open();
                using (var rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                        lst.Add(rd.GetString(0));
                }
            }
            return lst;
        }

        public void Dispose()
        {
            store.Dispose();
        }
    }
}
