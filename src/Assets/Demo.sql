-- Demo company for the app: tables and sample data that the build turns into Demo.ajm.
CREATE TABLE Accounts(_id INTEGER PRIMARY KEY, Name TEXT);
CREATE TABLE Finally(_id INTEGER PRIMARY KEY, sDate TEXT, Debit NUMERIC, Credit NUMERIC, VoucherTyp TEXT, VoucherNum TEXT, VouchNum TEXT, MasterID TEXT, LedgerName TEXT, nDate TEXT);
CREATE TABLE VoucherTot2(_id INTEGER PRIMARY KEY, MasterID TEXT, LedgerName TEXT, StockItem TEXT, ActualQty TEXT, BilledQty TEXT, Rate TEXT, Discount TEXT, Debit NUMERIC, Credit NUMERIC, Narration TEXT);
CREATE TABLE outstanding(LedgerName TEXT, Debit NUMERIC, Credit NUMERIC, Parent TEXT);
CREATE TABLE Stock(_id INTEGER PRIMARY KEY, Name TEXT, Tax TEXT, PurchaseRat NUMERIC, PurchaseQty NUMERIC, MinLevel NUMERIC, SaleQty NUMERIC, SaleRat NUMERIC, Company TEXT, Unit TEXT, OpeningQty NUMERIC, ClosingQty NUMERIC, ClosingRat NUMERIC, ClosingBal NUMERIC);
INSERT INTO Accounts VALUES
(1,'Sharma Traders'),(2,'Gupta Stores'),(3,'Mehta and Sons'),(4,'Kumar Suppliers'),(5,'Verma Distributors'),(6,'Cash'),
(7,'Bank Account'),(8,'Sales Account'),(9,'Purchase Account'),(10,'GST Output'),(11,'GST Input'),(12,'Suspense Account');
INSERT INTO Finally VALUES
(1,'01/04/24',2500,0,'Journal','1','Sales Account','','Sharma Traders','2024-04-01 00:00:00'),
(2,'01/04/24',0,2500,'Journal','1','Sharma Traders','','Sales Account','2024-04-01 00:00:00'),
(3,'02/04/24',12600,0,'Sales','1','Sales Account','101','Sharma Traders','2024-04-02 00:00:00'),
(4,'02/04/24',0,12000,'Sales','1','Sharma Traders','101','Sales Account','2024-04-02 00:00:00'),
(5,'02/04/24',0,600,'Sales','1','Sharma Traders','101','GST Output','2024-04-02 00:00:00'),
(6,'05/04/24',0,21000,'Purchase','1','Purchase Account','102','Kumar Suppliers','2024-04-05 00:00:00'),
(7,'05/04/24',20000,0,'Purchase','1','Kumar Suppliers','102','Purchase Account','2024-04-05 00:00:00'),
(8,'05/04/24',1000,0,'Purchase','1','Kumar Suppliers','102','GST Input','2024-04-05 00:00:00'),
(9,'15/04/24',9450,0,'Sales','2','Sales Account','103','Gupta Stores','2024-04-15 00:00:00'),
(10,'15/04/24',0,9000,'Sales','2','Gupta Stores','103','Sales Account','2024-04-15 00:00:00'),
(11,'15/04/24',0,450,'Sales','2','Gupta Stores','103','GST Output','2024-04-15 00:00:00'),
(12,'20/04/24',0,5000,'Receipt','1','Bank Account','104','Sharma Traders','2024-04-20 00:00:00'),
(13,'20/04/24',5000,0,'Receipt','1','Sharma Traders','104','Bank Account','2024-04-20 00:00:00'),
(14,'25/04/24',15000,0,'Payment','1','Bank Account','105','Kumar Suppliers','2024-04-25 00:00:00'),
(15,'25/04/24',0,15000,'Payment','1','Kumar Suppliers','105','Bank Account','2024-04-25 00:00:00'),
(16,'08/05/24',0,7560,'Purchase','2','Purchase Account','106','Verma Distributors','2024-05-08 00:00:00'),
(17,'08/05/24',7200,0,'Purchase','2','Verma Distributors','106','Purchase Account','2024-05-08 00:00:00'),
(18,'08/05/24',360,0,'Purchase','2','Verma Distributors','106','GST Input','2024-05-08 00:00:00'),
(19,'14/05/24',0,3000,'Receipt','2','Cash','107','Mehta and Sons','2024-05-14 00:00:00'),
(20,'14/05/24',3000,0,'Receipt','2','Mehta and Sons','107','Cash','2024-05-14 00:00:00');
INSERT INTO VoucherTot2 VALUES
(1,'101','Sharma Traders','','','','','',12600,0,'Being goods sold on credit'),
(2,'101','Sales Account','Basmati Rice','5 Bag','5 Bag','1600/Bag','',0,8000,''),
(3,'101','Sales Account','Sugar','10 Bag','10 Bag','400/Bag','',0,4000,''),
(4,'101','GST Output','','','','','',0,600,''),
(5,'102','Kumar Suppliers','','','','','',0,21000,'Being goods purchased on credit'),
(6,'102','Purchase Account','Basmati Rice','10 Bag','10 Bag','1400/Bag','',14000,0,''),
(7,'102','Purchase Account','Tea Leaves','10 Box','10 Box','600/Box','',6000,0,''),
(8,'102','GST Input','','','','','',1000,0,''),
(9,'103','Gupta Stores','','','','','',9450,0,'Being flour sold on credit'),
(10,'103','Sales Account','Wheat Flour','20 Bag','20 Bag','450/Bag','',0,9000,''),
(11,'103','GST Output','','','','','',0,450,''),
(12,'104','Bank Account','','','','','',5000,0,'Cheque received against sales bill 1'),
(13,'104','Sharma Traders','','','','','',0,5000,''),
(14,'105','Kumar Suppliers','','','','','',15000,0,'Part payment by cheque against purchase bill 1'),
(15,'105','Bank Account','','','','','',0,15000,''),
(16,'106','Verma Distributors','','','','','',0,7560,'Being sugar purchased on credit'),
(17,'106','Purchase Account','Sugar','20 Bag','20 Bag','360/Bag','',7200,0,''),
(18,'106','GST Input','','','','','',360,0,''),
(19,'107','Cash','','','','','',3000,0,'Advance received against next order'),
(20,'107','Mehta and Sons','','','','','',0,3000,'');
INSERT INTO outstanding VALUES
('Sharma Traders',10100,'','Sundry Debtors                                    '),
('Gupta Stores',9450,'','Sundry Debtors                                    '),
('Mehta and Sons','',3000,'Sundry Debtors                                    '),
('Kumar Suppliers','',6000,'Sundry Creditors                                  '),
('Verma Distributors','',7560,'Sundry Creditors                                  ');
INSERT INTO Stock VALUES
(1,'Basmati Rice','5%',1400,10,10,5,1600,'Royal Foods','Bag',20,25,1400,35000),
(2,'Mustard Oil','5%',1800,0,5,0,2000,'Shree Oils','Tin',12,12,1800,21600),
(3,'Sugar','5%',360,20,15,10,400,'Desai Sugar Mills','Bag',30,40,360,14400),
(4,'Tea Leaves','5%',600,10,5,0,750,'Hill Tea Company','Box',0,10,600,6000),
(5,'Wheat Flour','5%',380,0,20,20,450,'Annapurna Mills','Bag',50,30,380,11400);
