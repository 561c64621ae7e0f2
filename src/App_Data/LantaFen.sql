-- The shop's schema and seed data for SQLite, run by start.sh when LantaFen.db is missing.
CREATE TABLE Units (ID integer PRIMARY KEY, UnitName nvarchar);
CREATE TABLE Brands (ID integer PRIMARY KEY, BrandName nvarchar, ViewState bit NOT NULL DEFAULT 1);
CREATE TABLE Categories (ID integer PRIMARY KEY, CategoryName nvarchar, ViewState bit NOT NULL DEFAULT 1);
CREATE TABLE Customers (ID integer PRIMARY KEY, FName nvarchar, LName nvarchar, Phone nvarchar, Email nvarchar,
    Password nvarchar, ViewState bit NOT NULL DEFAULT 1);
CREATE TABLE Addresses (ID integer PRIMARY KEY, AddressContent nvarchar, PostCode nvarchar,
    CustomerId bigint REFERENCES Customers (ID), ViewState bit NOT NULL DEFAULT 1);
CREATE TABLE Orders (ID integer PRIMARY KEY, CustomerId bigint REFERENCES Customers (ID),
    AddressId bigint REFERENCES Addresses (ID));
CREATE TABLE Products (ID integer PRIMARY KEY, LatinName nvarchar, PersianName nvarchar,
    BrandId bigint REFERENCES Brands (ID), Description nvarchar, Quantity int, Fee single NOT NULL, Price single NOT NULL,
    Code int NOT NULL UNIQUE, UnitId bigint REFERENCES Units (ID), StockCode int, ExpireDate datetime,
    CatId bigint REFERENCES Categories (ID), PicAddress nvarchar, ViewState bit NOT NULL DEFAULT 1,
    toShow bit NOT NULL DEFAULT 1, Category_ID bigint);
CREATE TABLE OrderItems (ID integer PRIMARY KEY, ProductId bigint REFERENCES Products (ID), Quantity int NOT NULL,
    Price single NOT NULL, Discount single NOT NULL, OrderId bigint REFERENCES Orders (ID), ViewState bit NOT NULL DEFAULT 1);

INSERT INTO Units (ID, UnitName) VALUES (1, 'Piece'), (2, 'Kilogram');
INSERT INTO Brands (ID, BrandName) VALUES (1, 'Tabriz Weavers'), (2, 'Golestan');
INSERT INTO Categories (ID, CategoryName) VALUES (1, 'Carpets'), (2, 'Tea and Spices');
INSERT INTO Products (ID, LatinName, PersianName, BrandId, Description, Quantity, Fee, Price, Code, UnitId, CatId, ViewState) VALUES
    (1, 'Silk Rug', 'Farsh-e Abrisham', 1, 'A hand-woven silk rug.', 3, 900, 1200, 101, 1, 1, 1),
    (2, 'Wool Kilim', 'Gelim', 1, 'A flat-woven wool kilim.', 5, 300, 450, 102, 1, 1, 1),
    (3, 'Old Runner', 'Kenare', 1, 'No longer sold.', 0, 100, 150, 103, 1, 1, 0),
    (4, 'Black Tea', 'Chai-e Siah', 2, 'Loose-leaf black tea.', 40, 8, 12.5, 201, 2, 2, 1),
    (5, 'Saffron', 'Zaferan', 2, 'Dried saffron threads.', 20, 60, 85, 202, 2, 2, 1);
