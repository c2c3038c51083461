-- Schema of vote.mdb, the site's database (SQLite; start.sh makes vote.mdb from this file).
PRAGMA journal_mode=WAL;

CREATE TABLE XH_Config (
    username varchar(50) NOT NULL,
    password varchar(50) NOT NULL,
    webname varchar(100),
    weburl varchar(255),
    systemurl varchar(255),
    restrictIP bit,
    allowview bit,
    refuseTime integer,
    getuserinfo bit
);

CREATE TABLE XH_Subject (
    id integer PRIMARY KEY AUTOINCREMENT,
    subject varchar(255) NOT NULL,
    qx datetime
);

CREATE TABLE XH_Title (
    id integer PRIMARY KEY AUTOINCREMENT,
    sid integer NOT NULL,
    title varchar(255) NOT NULL,
    ms integer DEFAULT 1,
    listtype integer DEFAULT 1,
    listrows integer DEFAULT 1,
    vcount integer DEFAULT 0
);

CREATE TABLE XH_Question (
    id integer PRIMARY KEY AUTOINCREMENT,
    tid integer NOT NULL,
    sid integer NOT NULL,
    question varchar(255) NOT NULL,
    ps integer DEFAULT 0
);

CREATE TABLE XH_UserInfo (
    id integer PRIMARY KEY AUTOINCREMENT,
    sid integer NOT NULL,
    name varchar(50),
    sex varchar(10),
    IdCard varchar(50),
    Tel varchar(50),
    Address varchar(255),
    Email varchar(100),
    Content text
);

CREATE TABLE XH_IP (
    id integer PRIMARY KEY AUTOINCREMENT,
    sid integer NOT NULL,
    ip varchar(50),
    vtime datetime
);

-- admin / admin (the password is the upper-case MD5 of "admin")
INSERT INTO XH_Config VALUES ('admin', '21232F297A57A5A743894A0E4A801FC3', '雪晖投票系统',
    'http://127.0.0.1:8080/', 'http://127.0.0.1:8080/', 1, 1, 24, 0);
