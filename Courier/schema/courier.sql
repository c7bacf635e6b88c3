CREATE TABLE Settings (ID Integer PRIMARY KEY, ShoppingCartModule Text, AccountingModule Text);
INSERT INTO Settings (ID) VALUES (0);
CREATE TABLE Addons (Name Text PRIMARY KEY, Version Text);
