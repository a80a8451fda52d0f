-- Tables that ElreRel reads by column position: keep the order of the columns.
CREATE DATABASE IF NOT EXISTS prirarix;
USE prirarix;

CREATE TABLE Schedule (
    idSchedule INT NOT NULL PRIMARY KEY,
    name VARCHAR(100) NOT NULL,
    monday INT NOT NULL,
    tuesday INT NOT NULL,
    wednesday INT NOT NULL,
    thursday INT NOT NULL,
    friday INT NOT NULL,
    saturday INT NOT NULL
);

CREATE TABLE Users (
    id_desktime INT NOT NULL PRIMARY KEY,
    id_everhour INT NOT NULL,
    email VARCHAR(255),
    name VARCHAR(100) NOT NULL,
    version INT NULL,
    schedule INT NOT NULL,
    desktime_apikey VARCHAR(100),
    everhour_apikey VARCHAR(100)
);

CREATE TABLE Workday (
    idWorkday INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    id_everhour INT NOT NULL,
    id_desktime INT NOT NULL,
    desktime_offline INT NOT NULL DEFAULT 0,
    desktime_time INT NOT NULL DEFAULT 0,
    desktime_realtime INT NOT NULL DEFAULT 0,
    everhour_time INT NOT NULL DEFAULT 0,
    `datetime` CHAR(8) NOT NULL,
    start_time DATETIME NOT NULL,
    end_time DATETIME NOT NULL,
    lunch_time INT NOT NULL DEFAULT 0,
    pincho_time INT NOT NULL DEFAULT 0,
    `informed` BOOLEAN NOT NULL DEFAULT FALSE,
    percent INT NOT NULL DEFAULT 0,
    atWorkTime INT NOT NULL DEFAULT 0
);
