-- Stand-in for the SMS gateway's database: the table of messages waiting to be sent, loaded into
-- database sms by start-db.sh (MessagesProvider.Add inserts one row a message).
CREATE TABLE Messages (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Target VARCHAR(50) NOT NULL,
  Message VARCHAR(1000) NOT NULL
);
