-- ASP.NET Identity's own tables, as the stand-in in Identity.cs reads them.
CREATE TABLE IF NOT EXISTS "AspNetUsers" (
    "Id" varchar(128) PRIMARY KEY,
    "UserName" varchar(256) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS "AspNetRoles" (
    "Id" varchar(128) PRIMARY KEY,
    "Name" varchar(256) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS "AspNetUserRoles" (
    "UserId" varchar(128) NOT NULL REFERENCES "AspNetUsers" ("Id") ON DELETE CASCADE,
    "RoleId" varchar(128) NOT NULL REFERENCES "AspNetRoles" ("Id") ON DELETE CASCADE,
    PRIMARY KEY ("UserId", "RoleId")
);
