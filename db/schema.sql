-- Schema of the branch table and its counter on MariaDB, with a few sample branches.
-- Column types follow TSucursal.Record_Col: SMALLINT is Int16, DOUBLE is double, BOOLEAN is bool.
DROP TABLE IF EXISTS Sucursal;
CREATE TABLE Sucursal (
    Emp_Id SMALLINT NOT NULL,
    Suc_Id SMALLINT NOT NULL,
    Cadena_Id SMALLINT NOT NULL,
    Calendario_Id SMALLINT NOT NULL,
    Zona_Id SMALLINT NOT NULL,
    Nivel1_id SMALLINT NOT NULL,
    Nivel2_id SMALLINT NOT NULL,
    Nivel3_id SMALLINT NOT NULL,
    Suc_Nombre VARCHAR(100),
    Suc_Direccion VARCHAR(250),
    Suc_Email VARCHAR(100),
    Suc_Fax VARCHAR(30),
    Suc_Telefono VARCHAR(30),
    Suc_Porcentaje_A DECIMAL(9,2) NOT NULL,
    Suc_Porcentaje_B DECIMAL(9,2) NOT NULL,
    Suc_Porcentaje_C DECIMAL(9,2) NOT NULL,
    Suc_Cedi BOOLEAN NOT NULL,
    Suc_administrador VARCHAR(100),
    Suc_Mts2 DOUBLE NOT NULL,
    Suc_Cantidad_Personal DOUBLE NOT NULL,
    Suc_Tipo SMALLINT NOT NULL,
    Suc_Proforma INT NOT NULL,
    Suc_Preventa INT NOT NULL,
    Suc_Fec_Apertura DATETIME NOT NULL,
    Suc_Fec_Actualizacion DATETIME NOT NULL,
    Suc_Regimen_Nombre VARCHAR(100),
    Suc_Regimen_Telefono VARCHAR(30),
    Suc_Regimen_Fax VARCHAR(30),
    Suc_Regimen_email VARCHAR(100),
    Suc_Regimen_Cedula_Juridica VARCHAR(30),
    Suc_Regimen_Razon_Social VARCHAR(150),
    Suc_Regimen_Direccion VARCHAR(250),
    Suc_Credito INT NOT NULL,
    Suc_Garantia INT NOT NULL,
    Suc_Apartado INT NOT NULL,
    Suc_Anulacion INT NOT NULL,
    Suc_Fecha_Devengado DATETIME NOT NULL,
    Suc_GLN VARCHAR(20),
    TipoSucursal_Id SMALLINT NOT NULL,
    PRIMARY KEY (Emp_Id, Suc_Id)
);

DROP TABLE IF EXISTS Consecutivo;
CREATE TABLE Consecutivo (Valor INT NOT NULL);
INSERT INTO Consecutivo VALUES (0);

DROP PROCEDURE IF EXISTS PL_Consecutivo;
DELIMITER //
-- Advances the counter and returns its new value as one row of one INT column.
CREATE PROCEDURE PL_Consecutivo()
BEGIN
    DECLARE V_Valor INT;
    START TRANSACTION;
    UPDATE Consecutivo SET Valor = Valor + 1;
    SELECT Valor INTO V_Valor FROM Consecutivo;
    COMMIT;
    SELECT V_Valor AS Valor;
END //
DELIMITER ;

INSERT INTO Sucursal VALUES
(1, 1, 1, 1, 1, 1, 1, 1, 'Central', 'Avenida 2, San José', 'central@welvavex.test', '2222-0001', '2222-0000',
 10.50, 5.25, 2.00, TRUE, 'Ana Mora', 850.5, 32, 1, 100, 200, '2015-03-01 08:00:00', '2026-01-15 10:30:00',
 'Régimen General', '2222-1000', NULL, 'regimen@welvavex.test', '3-101-000001', 'Welvavex S.A.', 'San José',
 30, 90, 15, 5, '2026-12-01 00:00:00', '7400000000011', 1),
(1, 2, 2, 1, 2, 1, 2, 1, 'Norte', 'Calle 5, Heredia', NULL, NULL, '2260-0002',
 8.00, 4.00, 1.50, FALSE, NULL, 420.25, 12, 2, 110, 210, '2018-07-16 09:00:00', '2026-02-10 11:00:00',
 NULL, NULL, NULL, NULL, NULL, NULL, NULL, 15, 30, 10, 3, '2026-11-01 00:00:00', NULL, 2),
(1, 3, 2, 1, 3, 1, 2, 2, 'Sur', 'Calle 9, Cartago', NULL, NULL, '2550-0003',
 7.00, 3.50, 1.00, FALSE, NULL, 300, 9, 2, 120, 220, '2020-05-04 09:00:00', '2026-03-05 12:00:00',
 NULL, NULL, NULL, NULL, NULL, NULL, NULL, 15, 30, 10, 3, '2026-11-01 00:00:00', NULL, 2),
(2, 1, 2, 1, 1, 1, 1, 1, 'Oeste', 'Avenida 1, Alajuela', NULL, NULL, '2440-0004',
 9.00, 4.50, 1.25, TRUE, NULL, 600, 20, 1, 130, 230, '2019-09-09 09:00:00', '2026-04-01 08:00:00',
 NULL, NULL, NULL, NULL, NULL, NULL, NULL, 20, 60, 12, 4, '2026-10-01 00:00:00', NULL, 1);
