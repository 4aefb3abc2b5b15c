-- A sample user and company account for the example; loadable twice.
INSERT INTO "AspNetUsers" ("Id", "UserName") VALUES
    ('ejemplo-usuario', 'usuario.ejemplo'),
    ('ejemplo-empresa', 'empresa.ejemplo')
ON CONFLICT DO NOTHING;

INSERT INTO "AspNetRoles" ("Id", "Name") VALUES
    ('ADMINEMPEmpresa', 'ADMINEMPEmpresa'),
    ('ADMINEMPUsuarios', 'ADMINEMPUsuarios'),
    ('DTBSTerceros', 'DTBSTerceros'),
    ('LABConvenio', 'LABConvenio'),
    ('LABPacientes', 'LABPacientes')
ON CONFLICT DO NOTHING;

-- The user and the company share DTBSTerceros and LABConvenio.
INSERT INTO "AspNetUserRoles" ("UserId", "RoleId")
SELECT u."Id", r."Id"
FROM (VALUES
    ('usuario.ejemplo', 'ADMINEMPUsuarios'),
    ('usuario.ejemplo', 'DTBSTerceros'),
    ('usuario.ejemplo', 'LABConvenio'),
    ('usuario.ejemplo', 'LABPacientes'),
    ('empresa.ejemplo', 'ADMINEMPEmpresa'),
    ('empresa.ejemplo', 'DTBSTerceros'),
    ('empresa.ejemplo', 'LABConvenio')
) AS s ("UserName", "Name")
JOIN "AspNetUsers" u ON u."UserName" = s."UserName"
JOIN "AspNetRoles" r ON r."Name" = s."Name"
ON CONFLICT DO NOTHING;
