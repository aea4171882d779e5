-- The employees that EmployeeList.aspx edits; host.sh loads this file when the database is missing.
CREATE TABLE employees (
	employeeid serial PRIMARY KEY,
	firstname  varchar(10) NOT NULL,
	lastname   varchar(20) NOT NULL,
	title      varchar(30),
	birthdate  timestamp,
	hiredate   timestamp,
	extension  varchar(4)
);

INSERT INTO employees (firstname, lastname, title, birthdate, hiredate, extension) VALUES
	('Nancy',    'Davolio',   'Sales Representative',     '1968-12-08', '1992-05-01', '5467'),
	('Andrew',   'Fuller',    'Vice President, Sales',    '1952-02-19', '1992-08-14', '3457'),
	('Janet',    'Leverling', 'Sales Representative',     '1963-08-30', '1992-04-01', '3355'),
	('Margaret', 'Peacock',   'Sales Representative',     '1958-09-19', '1993-05-03', '5176'),
	('Steven',   'Buchanan',  'Sales Manager',            '1955-03-04', '1993-10-17', '3453');
