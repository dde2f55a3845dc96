using UnityEngine;

public class _Jumper : MonoBehaviour
{
    /**
     * time - อธิบายไว้ว่า เวลาที่เราใช้ในการกระโดด จะเป็นตัวกำหนดว่า
     * จะใช้ความเร่งในการกระโดดแค่ไหน
     * 
     * time ยิ่งมาก แปลความว่า ให้เราใช้เวลายาวขึ้น ความเร่งในการกระโดดสิ้นสุดยาวนาน
     * time ยิ่งน้อย แปลความว่า ให้เราใช้เวลาสั้นลง ความเร่งในการกระโดและสิ้นสุดเร็ว
     */
    public float time;


    /**
     * g - ความโน้มถ่วง
     * 
     * มีการตั้งค่าต่างๆ นาๆ ตาม ความโน้มถ่วงของดวงธาตุที่เราคิดจะเอาไปสร้างขึ้น
     */
    public float g;


    /**
     * onFinish - ตั้งดต่อ อะไร๋เมื่อหยูกกระโดดถีง
     */
    public EventDelegate onFinish;


    //เช๊ค สถานะการกระโดด
    private bool isJump;

    //ตั้งจุดเริ่มต้น สำหรับ จะเป็น เป้าหมาย การอ้างอิงพิกัด
    private Vector3 startpost;

    private float currentTime;

    private float u;

    private float angle;

    public void JumpTo(Vector3 targetPosition){
        currentTime = 0.0f;
        startpost = this.gameObject.transform.position;

        // คำนวณ เพื่อหา มุม ที่ใช้กับ ความเร็ให้ตรงกับความเร่ง กระโดด
        angle = Mathf.Atan( (targetPosition.y - startpost.y - 0.5f * g * (time * time) )
                                            / (targetPosition.x - startpost.x) );

        u = (targetPosition.y - startpost.y - 0.5f * g * time * time) / (time * Mathf.Sin(angle));
        isJump = true;
    }


    void Update(){
        if(isJump){
            if(currentTime <= time){
                currentTime += Time.deltaTime;

                // สูตรคณิตศาสตร์คำนวน พิกัด ของ X, Y
                float posX = u * Mathf.Cos(angle) * currentTime;
                float posY = u * Mathf.Sin(angle) * currentTime + 0.5f * g * (currentTime * currentTime);

                //กำหนดพิกัดการกระโดดไป และ ตั้ง นิวพิกัดระหว่างทายให้ เหมือนจำลองท่าทางการกระโดด
                this.gameObject.transform.position = new Vector3(startpost.x + posX, startpost.y + posY, this.gameObject.transform.position.z);
            }else{
                float posX = u * Mathf.Cos(angle) * time;
                float posY = u * Mathf.Sin(angle) * time + 0.5f * g * (time * time);

                //แสดงว่า ด้ลอง จำลอง นั่นให้เสมือนจริง ณ พิกัด ถึงเป้าหมาย
                this.gameObject.transform.position = new Vector3(startpost.x + posX, startpost.y + posY, this.gameObject.transform.position.z);


                //เพราะว่า หยูกมาถึงเป้าหมายแล้ว
                isJump = false;

                onFinish.Execute();
            }
        }else{
            currentTime = 0.0f;
        }
    }
}
